// Stand-in for DevExpress BarSeriesView: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class BarSeriesView : XYDiagramSeriesViewBase
    {
        /// <summary>
        /// Creatable here as a side-by-side bar view, unlike DevExpress, where BarSeriesView is
        /// abstract.
        /// </summary>
        public BarSeriesView() { viewType = ViewType.Bar; }
        public double BarWidth { get; set; } = 0.6;
        public FillStyle2D FillStyle { get; } = new RectangleFillStyle();
        public CustomBorder Border { get; } = new CustomBorder();
        public byte Transparency { get; set; }
        internal override SeriesLabelBase CreateLabel() => new BarSeriesLabel();
    }
}
