// Stand-in for DevExpress DXPopupMenu: only the members this code calls.
namespace DevExpress.Utils.Menu
{
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
    }
}
