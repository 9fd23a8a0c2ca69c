// Stand-in for DevExpress PointSeriesLabel: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class PointSeriesLabel : SeriesLabelBase
    {
        public int Angle { get; set; } = 45;
    }
}
