// Stand-in for DevExpress GridLocalizer: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Localization
{
    public class GridLocalizer
    {
    }
}
