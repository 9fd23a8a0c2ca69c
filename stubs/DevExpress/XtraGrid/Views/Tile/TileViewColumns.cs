// Stand-in for DevExpress TileViewColumns: only the members this code calls.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewColumns
    {
        public GridColumn CheckedColumn { get; set; }
        public GridColumn EnabledColumn { get; set; }
        public GridColumn GroupColumn { get; set; }
        public GridColumn BackgroundImageColumn { get; set; }
    }
}
