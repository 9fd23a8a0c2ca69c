// Stand-in for DevExpress StackedBarSeriesView: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class StackedBarSeriesView : BarSeriesView
    {
        public StackedBarSeriesView() { viewType = ViewType.StackedBar; }
    }
}
