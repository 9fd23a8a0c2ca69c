// Stand-in for DevExpress Row: only the members this code calls.
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    // A whole row. Heights are in document units (1/300 inch); the file keeps points.
    public class Row : Range
    {
        internal Row(Worksheet worksheet, int index) : base(worksheet, index, 0, index, 16383) { }
        IXLRow XRow => Worksheet.X.Row(TopRowIndex + 1);
        internal override IXLRangeBase X => XRow;
        public int Index => TopRowIndex;
        public override double RowHeight { get => XRow.Height / 0.24; set => XRow.Height = value * 0.24; }
        public double Height { get => RowHeight; set => RowHeight = value; }
        public bool Visible { get => !XRow.IsHidden; set { if (value) XRow.Unhide(); else XRow.Hide(); } }
        public void AutoFit() => XRow.AdjustToContents();
    }
}
