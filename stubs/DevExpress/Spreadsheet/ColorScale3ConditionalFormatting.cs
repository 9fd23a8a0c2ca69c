// Stand-in for DevExpress ColorScale3ConditionalFormatting: only the members this code calls.
using System.Drawing;

namespace DevExpress.Spreadsheet
{
    public class ColorScale3ConditionalFormatting : ConditionalFormatting
    {
        public ConditionalFormattingValue LowPointValue { get; internal set; }
        public Color LowPointColor { get; set; }
        public ConditionalFormattingValue MiddlePointValue { get; internal set; }
        public Color MiddlePointColor { get; set; }
        public ConditionalFormattingValue HighPointValue { get; internal set; }
        public Color HighPointColor { get; set; }
    }
}
