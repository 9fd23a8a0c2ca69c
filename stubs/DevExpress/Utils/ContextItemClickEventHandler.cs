// Stand-in for DevExpress ContextItemClickEventHandler: only the members this code calls.
namespace DevExpress.Utils
{
    public delegate void ContextItemClickEventHandler(object sender, ContextItemClickEventArgs e);
}
