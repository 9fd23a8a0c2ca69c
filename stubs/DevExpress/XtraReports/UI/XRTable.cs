// Stand-in for DevExpress XRTable: only the members this code calls.
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    // Rows are its child controls, stacked at their own bounds.
    public class XRTable : XRControl
    {
        public XRControlCollection Rows => Controls;
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) => new PanelBrick(this);
    }
}
