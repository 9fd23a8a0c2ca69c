// Stand-in for DevExpress AxisAlignment: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum AxisAlignment { Near, Far, Zero }
}
