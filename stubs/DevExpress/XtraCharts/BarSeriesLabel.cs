// Stand-in for DevExpress BarSeriesLabel: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class BarSeriesLabel : SeriesLabelBase
    {
        public bool ShowForZeroValues { get; set; }
    }
}
