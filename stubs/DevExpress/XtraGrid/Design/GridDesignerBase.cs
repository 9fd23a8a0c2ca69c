// Stand-in for DevExpress GridDesignerBase: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Design
{
    public class GridDesignerBase
    {
    }
}
