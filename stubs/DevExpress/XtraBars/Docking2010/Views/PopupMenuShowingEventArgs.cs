// Stand-in for DevExpress PopupMenuShowingEventArgs: only the members this code calls.
namespace DevExpress.XtraBars.Docking2010.Views
{
    public class PopupMenuShowingEventArgs : System.EventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.Utils.Menu.DXPopupMenu menu, BaseViewHitInfo hitInfo) { Menu = menu; HitInfo = hitInfo; }
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; }
        public BaseViewHitInfo HitInfo { get; }
    }
}
