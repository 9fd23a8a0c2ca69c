// Stand-in for DevExpress ConstantLine: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class ConstantLine : ChartElementNamed
    {
        public ConstantLine() { }
        public ConstantLine(string name) : base(name) { }
        public ConstantLine(string name, object axisValue) : base(name) { AxisValue = axisValue; }
        public object AxisValue { get; set; }
        public Color Color { get; set; } = Color.Empty;
        public string LegendText { get; set; } = "";
        public bool ShowInLegend { get; set; } = true;
        public bool Visible { get; set; } = true;
        public LineStyle LineStyle { get; } = new LineStyle();
        public ConstantLineTitle Title { get; } = new ConstantLineTitle();
    }
}
