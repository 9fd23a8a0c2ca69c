// Stand-in for DevExpress DataBarConditionalFormatting: only the members this code calls.
using System.Drawing;

namespace DevExpress.Spreadsheet
{
    public class DataBarConditionalFormatting : ConditionalFormatting
    {
        public ConditionalFormattingValue LowBound { get; internal set; }
        public ConditionalFormattingValue HighBound { get; internal set; }
        public Color Color { get; set; }
        public Color AxisColor { get; set; }
        public ConditionalFormattingDataBarAxisPosition AxisPosition { get; set; }
        public Color BorderColor { get; set; }
        public bool GradientFill { get; set; } = true;
        public Color NegativeBarBorderColor { get; set; }
        public Color NegativeBarColor { get; set; }
        public bool ShowValue { get; set; } = true;
    }
}
