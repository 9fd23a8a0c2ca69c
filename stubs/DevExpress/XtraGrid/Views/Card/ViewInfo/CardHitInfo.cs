// Stand-in for DevExpress CardHitInfo: the code only imports this namespace (placeholder type).
namespace DevExpress.XtraGrid.Views.Card.ViewInfo
{
    public class CardHitInfo
    {
    }
}
