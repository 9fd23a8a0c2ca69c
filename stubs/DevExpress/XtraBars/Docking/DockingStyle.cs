// Stand-in for DevExpress DockingStyle: only the members this code calls.
namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
}
