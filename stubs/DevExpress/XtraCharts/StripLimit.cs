// Stand-in for DevExpress StripLimit: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class StripLimit : ChartElement
    {
        public object AxisValue { get; set; }
        public bool Enabled { get; set; } = true;
    }
}
