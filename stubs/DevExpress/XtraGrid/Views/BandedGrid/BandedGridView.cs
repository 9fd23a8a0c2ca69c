// Stand-in for DevExpress BandedGridView: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView
    {
    }
}
