// Stand-in for DevExpress TileViewInfo: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Views.Tile.ViewInfo
{
    public class TileViewInfo
    {
    }
}
