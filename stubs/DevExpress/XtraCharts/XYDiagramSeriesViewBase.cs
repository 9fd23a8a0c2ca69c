// Stand-in for DevExpress XYDiagramSeriesViewBase: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class XYDiagramSeriesViewBase : XYDiagram2DSeriesViewBase
    {
        public AxisXBase AxisX { get; set; }
        public AxisYBase AxisY { get; set; }
    }
}
