// Stand-in for DevExpress GridRepositoryInfo: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Repository
{
    public class GridRepositoryInfo
    {
    }
}
