// Stand-in for DevExpress LineSeriesView: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class LineSeriesView : PointSeriesView
    {
        public LineSeriesView() { viewType = ViewType.Line; }
        public DefaultBoolean MarkerVisibility { get; set; } = DefaultBoolean.Default;
        public LineStyle LineStyle { get; } = new LineStyle();
    }
}
