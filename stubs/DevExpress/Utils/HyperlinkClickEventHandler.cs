// Stand-in for DevExpress HyperlinkClickEventHandler: only the members this code calls.
namespace DevExpress.Utils
{
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
}
