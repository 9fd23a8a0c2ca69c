// Stand-in for DevExpress CellCollection: only the members this code calls.
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    // All cells of a worksheet.
    public class CellCollection : Range
    {
        internal CellCollection(Worksheet worksheet) : base(worksheet, 0, 0, 1048575, 16383) { }
        internal override IXLRangeBase X => Worksheet.X;
        public Cell this[string reference] => Worksheet[reference][0, 0];
        public new void Clear() => Worksheet.X.Clear();
    }
}
