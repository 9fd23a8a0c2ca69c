// Stand-in for DevExpress FocusedNodeChangedEventArgs: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(Nodes.TreeListNode oldNode, Nodes.TreeListNode node) : base(node) { OldNode = oldNode; }
        public Nodes.TreeListNode OldNode { get; }
    }
}
