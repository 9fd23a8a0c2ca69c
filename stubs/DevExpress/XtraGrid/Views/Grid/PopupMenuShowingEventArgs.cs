// Stand-in for DevExpress PopupMenuShowingEventArgs: only the members this code calls.
using System.Drawing;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class PopupMenuShowingEventArgs : System.EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo) { MenuType = menuType; Menu = menu; HitInfo = hitInfo; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; }
        public GridMenuType MenuType { get; }
        public Point Point => HitInfo?.HitPoint ?? Point.Empty;
        public bool Allow { get; set; } = true;
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
