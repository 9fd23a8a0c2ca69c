// Stand-in for DevExpress VisibilityMode: only the members this code calls.
namespace DevExpress.XtraMap
{
    public enum VisibilityMode { Auto, Visible, Hidden }
}
