// Stand-in for DevExpress SeriesViewFactory: only the members this code calls.
namespace DevExpress.XtraCharts.Native
{
    public static class SeriesViewFactory
    {
        public static ViewType GetViewType(SeriesViewBase view) => view.viewType;
        public static SeriesViewBase CreateInstance(ViewType viewType)
        {
            switch (viewType)
            {
                case ViewType.Bar: return new BarSeriesView();
                case ViewType.StackedBar: return new StackedBarSeriesView();
                case ViewType.Point: return new PointSeriesView();
                case ViewType.Line: return new LineSeriesView();
                case ViewType.SideBySideRangeBar: return new RangeBarSeriesView();
                case ViewType.OverlappedRangeBar: return new OverlappedRangeBarSeriesView();
                case ViewType.SideBySideGantt: return new GanttSeriesView();
                case ViewType.Gantt: return new OverlappedGanttSeriesView();
                // Other types give a bare SeriesViewBase carrying the type, not DevExpress's
                // matching view class.
                default: return new SeriesViewBase { viewType = viewType };
            }
        }
    }
}
