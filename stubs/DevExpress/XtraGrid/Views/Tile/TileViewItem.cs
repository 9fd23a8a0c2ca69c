// Stand-in for DevExpress TileViewItem: only the members this code calls.
using DevExpress.XtraEditors;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewItem
    {
        public TileViewItem(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public object Tag { get; set; }
        public bool Checked { get; set; }
        public bool Enabled { get; set; } = true;
        public TileItemAppearances AppearanceItem { get; } = new TileItemAppearances();
    }
}
