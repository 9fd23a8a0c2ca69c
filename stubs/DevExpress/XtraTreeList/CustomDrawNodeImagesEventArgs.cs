// Stand-in for DevExpress CustomDrawNodeImagesEventArgs: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeImagesEventArgs : System.EventArgs
    {
        public Nodes.TreeListNode Node { get; set; }
        public int SelectImageIndex { get; set; }
        public bool Handled { get; set; }
    }
}
