// Stand-in for DevExpress CheckNodeEventArgs: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(Nodes.TreeListNode node, System.Windows.Forms.CheckState prevState, System.Windows.Forms.CheckState state) : base(node) { PrevState = prevState; State = state; }
        public System.Windows.Forms.CheckState PrevState { get; }
        public System.Windows.Forms.CheckState State { get; set; }
        public bool CanCheck { get; set; } = true;
    }
}
