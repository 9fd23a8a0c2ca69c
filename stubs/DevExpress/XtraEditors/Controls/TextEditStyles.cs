// Stand-in for DevExpress TextEditStyles: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
}
