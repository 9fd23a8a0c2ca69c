// Stand-in for DevExpress ContextItemClickEventArgs: only the members this code calls.
namespace DevExpress.Utils
{
    public class ContextItemClickEventArgs : System.EventArgs
    {
        public ContextItemClickEventArgs(ContextItem item) { Item = item; }
        public ContextItem Item { get; }
    }
}
