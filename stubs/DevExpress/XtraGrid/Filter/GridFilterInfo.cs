// Stand-in for DevExpress GridFilterInfo: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Filter
{
    public class GridFilterInfo
    {
    }
}
