// Stand-in for DevExpress AxisY: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class AxisY : AxisYBase { }
}
