// Stand-in for DevExpress TileViewItemElementCollection: only the members this code calls.
using System.Collections.ObjectModel;
using DevExpress.XtraEditors;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewItemElementCollection : Collection<TileItemElement>
    {
    }
}
