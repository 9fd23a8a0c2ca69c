// Stand-in for DevExpress GridPainterBase: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Painters
{
    public class GridPainterBase
    {
    }
}
