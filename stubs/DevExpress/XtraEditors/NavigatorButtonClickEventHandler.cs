// Stand-in for DevExpress NavigatorButtonClickEventHandler: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);
}
