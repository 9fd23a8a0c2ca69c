// Stand-in for DevExpress Axis: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class Axis : Axis2D
    {
        internal Axis(bool isArgumentAxis) : base(isArgumentAxis) { }
    }
}
