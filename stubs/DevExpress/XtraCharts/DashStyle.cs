// Stand-in for DevExpress DashStyle: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum DashStyle { Empty, Solid, Dash, Dot, DashDot, DashDotDot }
}
