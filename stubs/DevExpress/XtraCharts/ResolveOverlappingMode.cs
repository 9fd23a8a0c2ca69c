// Stand-in for DevExpress ResolveOverlappingMode: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum ResolveOverlappingMode { None, Default, HideOverlapped, JustifyAroundPoint, JustifyAllAroundPoint }
}
