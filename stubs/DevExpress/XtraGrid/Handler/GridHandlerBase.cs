// Stand-in for DevExpress GridHandlerBase: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Handler
{
    public class GridHandlerBase
    {
    }
}
