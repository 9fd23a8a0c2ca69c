// Stand-in for DevExpress Column: only the members this code calls.
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    // A whole column. Widths are in document units (1/300 inch); the file keeps Excel's character widths.
    public class Column : Range
    {
        internal Column(Worksheet worksheet, int index) : base(worksheet, 0, index, 1048575, index) { }
        IXLColumn XColumn => Worksheet.X.Column(LeftColumnIndex + 1);
        internal override IXLRangeBase X => XColumn;
        public int Index => LeftColumnIndex;
        public override double ColumnWidth { get => XColumn.Width * 21.875; set => XColumn.Width = value / 21.875; }
        public double Width { get => ColumnWidth; set => ColumnWidth = value; }
        public int WidthInPixels { get => (int)(XColumn.Width * 7); set => XColumn.Width = value / 7.0; }
        public bool Visible { get => !XColumn.IsHidden; set { if (value) XColumn.Unhide(); else XColumn.Hide(); } }
        public void AutoFit() => XColumn.AdjustToContents();
    }
}
