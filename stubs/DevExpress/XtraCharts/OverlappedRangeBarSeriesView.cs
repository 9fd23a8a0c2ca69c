// Stand-in for DevExpress OverlappedRangeBarSeriesView: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class OverlappedRangeBarSeriesView : RangeBarSeriesView
    {
        public OverlappedRangeBarSeriesView() { viewType = ViewType.OverlappedRangeBar; }
    }
}
