// Stand-in for DevExpress DefaultBoolean: only the members this code calls.
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
