// Stand-in for DevExpress HorzAlignment: only the members this code calls.
namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
}
