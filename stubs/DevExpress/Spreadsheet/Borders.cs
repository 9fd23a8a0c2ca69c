// Stand-in for DevExpress Borders: only the members this code calls.
using System;
using System.Drawing;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    public class Borders
    {
        readonly Range range;
        internal Borders(Range range) { this.range = range; }
        internal static XLBorderStyleValues ToXL(BorderLineStyle style) => (XLBorderStyleValues)Enum.Parse(typeof(XLBorderStyleValues), style.ToString());
        public void SetOutsideBorders(Color color, BorderLineStyle style) { var b = range.X.Style.Border; b.OutsideBorder = ToXL(style); b.OutsideBorderColor = XLColor.FromColor(color); }
        public void SetAllBorders(Color color, BorderLineStyle style) { SetOutsideBorders(color, style); range.SetInsideBorders(color, style); }
        public void SetDiagonalBorders(Color color, BorderLineStyle style, DiagonalBorderType type)
        {
            var b = range.X.Style.Border;
            b.DiagonalBorder = ToXL(style);
            b.DiagonalBorderColor = XLColor.FromColor(color);
            b.DiagonalUp = type == DiagonalBorderType.Up || type == DiagonalBorderType.UpAndDown;
            b.DiagonalDown = type == DiagonalBorderType.Down || type == DiagonalBorderType.UpAndDown;
        }
        public void RemoveBorders() { var b = range.X.Style.Border; b.OutsideBorder = XLBorderStyleValues.None; b.InsideBorder = XLBorderStyleValues.None; }
    }
}
