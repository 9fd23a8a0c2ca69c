// Stand-in for DevExpress TileViewItemCustomizeEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewItemCustomizeEventArgs : System.EventArgs
    {
        public TileViewItemCustomizeEventArgs(int rowHandle, TileViewItem item) { RowHandle = rowHandle; Item = item; }
        public int RowHandle { get; }
        public TileViewItem Item { get; }
    }
    public delegate void TileViewItemCustomizeEventHandler(object sender, TileViewItemCustomizeEventArgs e);
}
