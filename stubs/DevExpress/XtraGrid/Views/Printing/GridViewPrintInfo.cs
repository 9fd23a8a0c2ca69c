// Stand-in for DevExpress GridViewPrintInfo: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Views.Printing
{
    public class GridViewPrintInfo
    {
    }
}
