// Stand-in for DevExpress StripCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class StripCollection : NamedChartCollection<Strip> { }
}
