// Stand-in for DevExpress NodeEventArgs: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class NodeEventArgs : System.EventArgs
    {
        public NodeEventArgs(Nodes.TreeListNode node) { Node = node; }
        public Nodes.TreeListNode Node { get; }
    }
}
