// Stand-in for DevExpress PointSeriesView: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class PointSeriesView : XYDiagramSeriesViewBase
    {
        public PointSeriesView() { viewType = ViewType.Point; }
        public SimpleMarker PointMarkerOptions { get; } = new SimpleMarker();
        internal override SeriesLabelBase CreateLabel() => new PointSeriesLabel();
    }
}
