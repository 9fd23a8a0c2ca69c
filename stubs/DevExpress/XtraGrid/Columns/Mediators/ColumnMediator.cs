// Stand-in for DevExpress ColumnMediator: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Columns.Mediators
{
    public class ColumnMediator
    {
    }
}
