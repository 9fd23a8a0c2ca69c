// Stand-in for DevExpress UnboundColumnType: only the members this code calls.
namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
