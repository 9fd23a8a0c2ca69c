// Stand-in for DevExpress CheckStyles: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum CheckStyles { Standard, Radio, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, UserDefined }
}
