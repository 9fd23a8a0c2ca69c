// Stand-in for DevExpress Strip: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class Strip : ChartElementNamed
    {
        public Strip() { }
        public Strip(string name) : base(name) { }
        public Strip(string name, object minValue, object maxValue) : base(name) { MinLimit.AxisValue = minValue; MaxLimit.AxisValue = maxValue; }
        public Color Color { get; set; } = Color.Empty;
        public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
        public string LegendText { get; set; } = "";
        public bool ShowInLegend { get; set; }
        public bool Visible { get; set; } = true;
        public StripLimit MinLimit { get; } = new StripLimit();
        public StripLimit MaxLimit { get; } = new StripLimit();
    }
}
