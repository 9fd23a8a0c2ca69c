// Stand-in for DevExpress XRDesignRibbonForm: only the members this code calls.
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraReports.UserDesigner
{
    // A plain designer window: an MDI parent with one child per open report; its ribbon's first page
    // has an "Edit" group.
    public class XRDesignRibbonForm : RibbonForm, IDesignForm
    {
        public XRDesignRibbonForm()
        {
            IsMdiContainer = true;
            var page = new RibbonPage("Home");
            page.Groups.Add(new RibbonPageGroup("Edit") { Name = "Edit" });
            RibbonControl.Pages.Add(page);
            Controls.Add(RibbonControl);
            DesignMdiController.Form = this;
        }
        public RibbonControl RibbonControl { get; } = new RibbonControl();
        public XRDesignMdiController DesignMdiController { get; } = new XRDesignMdiController();
    }
}
