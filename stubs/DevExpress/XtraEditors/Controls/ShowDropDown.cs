// Stand-in for DevExpress ShowDropDown: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
}
