// Stand-in for DevExpress LayoutVisibility: only the members this code calls.
namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
}
