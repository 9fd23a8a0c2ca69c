// Stand-in for DevExpress SeriesPointRelationCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class SeriesPointRelationCollection : ChartCollectionBase<Relation> { }
}
