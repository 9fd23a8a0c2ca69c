// Stand-in for DevExpress TabHeaderLocation: only the members this code calls.
namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
}
