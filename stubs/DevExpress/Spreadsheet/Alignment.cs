// Stand-in for DevExpress Alignment: only the members this code calls.
using System;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    public class Alignment
    {
        readonly Range range;
        internal Alignment(Range range) { this.range = range; }
        IXLAlignment Read => range.First.Style.Alignment;
        IXLAlignment Write => range.X.Style.Alignment;
        public SpreadsheetHorizontalAlignment Horizontal
        {
            get => (SpreadsheetHorizontalAlignment)Enum.Parse(typeof(SpreadsheetHorizontalAlignment), Read.Horizontal.ToString());
            set => Write.Horizontal = (XLAlignmentHorizontalValues)Enum.Parse(typeof(XLAlignmentHorizontalValues), value.ToString());
        }
        public SpreadsheetVerticalAlignment Vertical
        {
            get => (SpreadsheetVerticalAlignment)Enum.Parse(typeof(SpreadsheetVerticalAlignment), Read.Vertical.ToString());
            set => Write.Vertical = (XLAlignmentVerticalValues)Enum.Parse(typeof(XLAlignmentVerticalValues), value.ToString());
        }
        public bool WrapText { get => Read.WrapText; set => Write.WrapText = value; }
        public int RotationAngle { get => Read.TextRotation; set => Write.TextRotation = value; }
        public int Indent { get => Read.Indent; set => Write.Indent = value; }
    }
}
