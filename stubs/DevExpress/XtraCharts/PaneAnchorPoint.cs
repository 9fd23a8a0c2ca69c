// Stand-in for DevExpress PaneAnchorPoint: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class PaneAnchorPoint : AnnotationAnchorPoint
    {
        public AxisCoordinate AxisXCoordinate { get; } = new AxisCoordinate();
        public AxisCoordinate AxisYCoordinate { get; } = new AxisCoordinate();
    }
}
