// Stand-in for DevExpress RangeBarSeriesView: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// A concrete side-by-side range bar view here; the library's class is abstract.
    /// </summary>
    public class RangeBarSeriesView : BarSeriesView
    {
        public RangeBarSeriesView() { viewType = ViewType.SideBySideRangeBar; }
        public Marker MaxValueMarker { get; } = new Marker();
        public Marker MinValueMarker { get; } = new Marker();
        public DefaultBoolean MaxValueMarkerVisibility { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean MinValueMarkerVisibility { get; set; } = DefaultBoolean.Default;
        internal override SeriesLabelBase CreateLabel() => new RangeBarSeriesLabel();
    }
}
