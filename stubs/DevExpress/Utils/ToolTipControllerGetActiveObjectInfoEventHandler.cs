// Stand-in for DevExpress ToolTipControllerGetActiveObjectInfoEventHandler: only the members this code calls.
namespace DevExpress.Utils
{
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);
}
