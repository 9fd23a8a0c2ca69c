// Stand-in for DevExpress FillMode: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum FillMode { Empty, Solid, Gradient, Hatch }
}
