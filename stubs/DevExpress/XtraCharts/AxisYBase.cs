// Stand-in for DevExpress AxisYBase: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class AxisYBase : Axis
    {
        internal AxisYBase() : base(false) { }
    }
}
