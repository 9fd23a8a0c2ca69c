// Stand-in for DevExpress AxisX: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class AxisX : AxisXBase { }
}
