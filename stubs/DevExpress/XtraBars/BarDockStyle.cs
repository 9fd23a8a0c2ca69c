// Stand-in for DevExpress BarDockStyle: only the members this code calls.
namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
}
