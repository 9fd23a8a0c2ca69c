// Stand-in for DevExpress CrosshairOptions: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class CrosshairOptions : ChartElement
    {
        public bool ShowCrosshairLabels { get; set; } = true;
    }
}
