// Stand-in for DevExpress XYDiagram: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class XYDiagram : XYDiagram2D
    {
        public XYDiagram()
        {
            AxisX = new AxisX { Diagram = this };
            AxisY = new AxisY { Diagram = this };
            SecondaryAxesX = new SecondaryAxisXCollection(this);
            SecondaryAxesY = new SecondaryAxisYCollection(this);
        }
        public AxisX AxisX { get; }
        public AxisY AxisY { get; }
        public SecondaryAxisXCollection SecondaryAxesX { get; }
        public SecondaryAxisYCollection SecondaryAxesY { get; }
        public bool Rotated { get; set; }
        public int PaneDistance { get; set; } = 10;
        internal override Axis2D ArgumentAxis => AxisX;
        internal override Axis2D ValueAxis => AxisY;
        internal override bool IsRotated => Rotated;
        /// <summary>The view's axis, else the secondary axis its view names, else AxisY.</summary>
        internal override Axis2D AxisYOf(Series series)
        {
            XYDiagram2DSeriesViewBase view = series.View as XYDiagram2DSeriesViewBase;
            return (view as XYDiagramSeriesViewBase)?.AxisY ?? (string.IsNullOrEmpty(view?.AxisYName) ? null : SecondaryAxesY[view.AxisYName]) ?? (AxisYBase)AxisY;
        }
    }
}
