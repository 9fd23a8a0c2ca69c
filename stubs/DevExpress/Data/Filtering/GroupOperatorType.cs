// Stand-in for DevExpress GroupOperatorType: only the members this code calls.
namespace DevExpress.Data.Filtering
{
    public enum GroupOperatorType { And, Or }
}
