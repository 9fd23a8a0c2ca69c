// Stand-in for DevExpress HyperlinkClickEventArgs: only the members this code calls.
namespace DevExpress.Utils
{
    public class HyperlinkClickEventArgs : System.EventArgs
    {
        public string Link { get; set; }
    }
}
