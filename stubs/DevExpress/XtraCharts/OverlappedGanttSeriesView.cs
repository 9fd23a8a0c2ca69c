// Stand-in for DevExpress OverlappedGanttSeriesView: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class OverlappedGanttSeriesView : GanttSeriesView
    {
        public OverlappedGanttSeriesView() { viewType = ViewType.Gantt; }
    }
}
