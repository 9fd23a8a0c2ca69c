// Stand-in for DevExpress XYDiagram2DSeriesViewBase: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class XYDiagram2DSeriesViewBase : SeriesViewBase
    {
        public string AxisXName { get; set; } = "";
        public string AxisYName { get; set; } = "";
    }
}
