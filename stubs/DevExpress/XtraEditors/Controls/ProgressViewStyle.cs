// Stand-in for DevExpress ProgressViewStyle: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum ProgressViewStyle { Broken, Solid }
}
