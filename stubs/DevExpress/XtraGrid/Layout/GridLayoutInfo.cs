// Stand-in for DevExpress GridLayoutInfo: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Layout
{
    public class GridLayoutInfo
    {
    }
}
