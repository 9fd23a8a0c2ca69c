// Stand-in for DevExpress CustomAxisLabel: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class CustomAxisLabel : ChartElementNamed
    {
        public CustomAxisLabel() { }
        public CustomAxisLabel(string name) : base(name) { }
        public CustomAxisLabel(string name, object axisValue) : base(name) { AxisValue = axisValue; }
        public object AxisValue { get; set; }
    }
}
