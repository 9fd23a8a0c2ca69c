// Stand-in for DevExpress LayoutViewPainter: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Views.Layout.Drawing
{
    public class LayoutViewPainter
    {
    }
}
