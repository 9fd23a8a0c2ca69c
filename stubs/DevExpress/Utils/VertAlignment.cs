// Stand-in for DevExpress VertAlignment: only the members this code calls.
namespace DevExpress.Utils
{
    public enum VertAlignment { Default, Top, Center, Bottom }
}
