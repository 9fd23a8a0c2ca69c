// Stand-in for DevExpress ColorText: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum ColorText { None, Native, Integer }
}
