// Stand-in for DevExpress SeriesPointCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class SeriesPointCollection : ChartCollectionBase<SeriesPoint> { }
}
