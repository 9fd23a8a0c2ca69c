// Stand-in for DevExpress PopupFilterMode: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public enum PopupFilterMode { Default, StartsWith, Contains }
}
