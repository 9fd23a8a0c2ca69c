// Stand-in for DevExpress CompareNodeValuesEventArgs: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class CompareNodeValuesEventArgs : System.EventArgs
    {
        public Nodes.TreeListNode Node1 { get; set; }
        public Nodes.TreeListNode Node2 { get; set; }
        public int Result { get; set; }
    }
}
