// Stand-in for DevExpress ToolTipControllerBeforeShowEventHandler: only the members this code calls.
namespace DevExpress.Utils
{
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);
}
