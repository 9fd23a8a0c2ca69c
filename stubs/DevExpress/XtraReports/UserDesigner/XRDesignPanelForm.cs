// Stand-in for DevExpress XRDesignPanelForm: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraReports.UserDesigner
{
    public class XRDesignPanelForm : Form
    {
        public XRDesignPanelForm()
        {
            DesignPanel.Dock = DockStyle.Fill;
            Controls.Add(DesignPanel);
        }
        public XRDesignPanel DesignPanel { get; } = new XRDesignPanel();
    }
}
