// Stand-in for DevExpress SplitFixedPanel: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public enum SplitFixedPanel { None, Panel1, Panel2 }
}
