// Stand-in for DevExpress FilterButtonShowMode: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum FilterButtonShowMode { Default, SmartTag, Button }
}
