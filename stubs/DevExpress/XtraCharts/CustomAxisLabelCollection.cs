// Stand-in for DevExpress CustomAxisLabelCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class CustomAxisLabelCollection : ChartCollectionBase<CustomAxisLabel> { }
}
