// Stand-in for DevExpress TileViewItemClickEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewItemClickEventArgs : System.EventArgs
    {
        public TileViewItemClickEventArgs(TileViewItem item) { Item = item; }
        public TileViewItem Item { get; }
    }
    public delegate void TileViewItemClickEventHandler(object sender, TileViewItemClickEventArgs e);
}
