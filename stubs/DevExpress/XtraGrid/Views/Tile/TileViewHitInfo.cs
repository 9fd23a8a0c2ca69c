// Stand-in for DevExpress TileViewHitInfo: only the members this code calls.
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewHitInfo : BaseHitInfo
    {
        public bool InItem { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public TileViewItem Item => InItem ? new TileViewItem(RowHandle) : null;
    }
}
