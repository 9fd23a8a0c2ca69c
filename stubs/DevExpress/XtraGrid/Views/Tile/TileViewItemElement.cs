// Stand-in for DevExpress TileViewItemElement: only the members this code calls.
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewItemElement : TileItemElement
    {
        public GridColumn Column { get; set; }
    }
}
