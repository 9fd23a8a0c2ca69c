// Stand-in for DevExpress DXMenuItemCollection: only the members this code calls.
namespace DevExpress.Utils.Menu
{
    public class DXMenuItemCollection : System.Collections.ObjectModel.Collection<DXMenuItem>
    {
    }
}
