// Stand-in for DevExpress XRPanel: only the members this code calls.
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XRPanel : XRControl
    {
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) => new PanelBrick(this);
    }
}
