// Stand-in for DevExpress IDXMenuManager: only the members this code calls.
namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}
