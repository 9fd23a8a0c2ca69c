// Stand-in for DevExpress GanttSeriesView: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class GanttSeriesView : RangeBarSeriesView
    {
        public GanttSeriesView() { viewType = ViewType.SideBySideGantt; }
        public TaskLinkOptions LinkOptions { get; } = new TaskLinkOptions();
    }
}
