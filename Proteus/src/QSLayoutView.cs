using DevExpress.XtraGrid.Views.Layout;

namespace Proteus
{
    /// <summary>Card view of a PDS tab.</summary>
    public class QSLayoutView : LayoutView
    {
    }
}
