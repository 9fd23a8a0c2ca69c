// Stand-in for DevExpress XRTableRow: only the members this code calls.
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    // Cells are its child controls, side by side at their own bounds.
    public class XRTableRow : XRControl
    {
        public XRControlCollection Cells => Controls;
        public XRTable Table => Parent as XRTable;
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) => new PanelBrick(this);
    }
}
