// Stand-in for DevExpress ItemClickEventArgs: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class ItemClickEventArgs : System.EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
}
