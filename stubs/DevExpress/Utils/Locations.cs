// Stand-in for DevExpress Locations: only the members this code calls.
namespace DevExpress.Utils
{
    public enum Locations { Default, Left, Top, Right, Bottom }
}
