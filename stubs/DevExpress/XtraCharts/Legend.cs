// Stand-in for DevExpress Legend: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class Legend : ChartElement
    {
        public string Name { get; set; } = "Default Legend";
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } = LegendAlignmentHorizontal.RightOutside;
        public LegendAlignmentVertical AlignmentVertical { get; set; } = LegendAlignmentVertical.Top;
        public LegendDirection Direction { get; set; } = LegendDirection.TopToBottom;
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public Shadow Shadow { get; } = new Shadow();
    }
}
