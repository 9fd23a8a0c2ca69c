// Stand-in for DevExpress FindMode: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public enum FindMode { Default, Always, FindClick }
}
