// Stand-in for DevExpress TileViewContextButtonCustomizeEventArgs: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewContextButtonCustomizeEventArgs : System.EventArgs
    {
        public TileViewContextButtonCustomizeEventArgs(int rowHandle, ContextItem item) { RowHandle = rowHandle; Item = item; }
        public int RowHandle { get; }
        public ContextItem Item { get; }
    }
    public delegate void TileViewContextButtonCustomizeEventHandler(object sender, TileViewContextButtonCustomizeEventArgs e);
}
