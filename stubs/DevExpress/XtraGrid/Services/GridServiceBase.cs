// Stand-in for DevExpress GridServiceBase: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Services
{
    public class GridServiceBase
    {
    }
}
