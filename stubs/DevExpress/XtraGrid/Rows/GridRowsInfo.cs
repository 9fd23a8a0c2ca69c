// Stand-in for DevExpress GridRowsInfo: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Rows
{
    public class GridRowsInfo
    {
    }
}
