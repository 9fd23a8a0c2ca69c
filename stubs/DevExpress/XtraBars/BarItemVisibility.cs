// Stand-in for DevExpress BarItemVisibility: only the members this code calls.
namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
}
