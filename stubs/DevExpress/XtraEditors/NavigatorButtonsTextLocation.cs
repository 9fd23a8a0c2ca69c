// Stand-in for DevExpress NavigatorButtonsTextLocation: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public enum NavigatorButtonsTextLocation { None, Begin, Center, End }
}
