// Stand-in for DevExpress AxisXBase: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class AxisXBase : Axis
    {
        internal AxisXBase() : base(true) { }
    }
}
