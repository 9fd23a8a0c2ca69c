// Stand-in for DevExpress GridViewDrawArgs: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    public class GridViewDrawArgs
    {
    }
}
