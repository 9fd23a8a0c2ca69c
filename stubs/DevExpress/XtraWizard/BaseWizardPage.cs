// Stand-in for DevExpress BaseWizardPage: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public class BaseWizardPage : Panel
    {
        bool visible = true;
        public BaseWizardPage() { Dock = DockStyle.Fill; }
        // Whether the wizard steps through this page; the page itself shows only while selected.
        public new bool Visible { get => visible; set { visible = value; (Parent as WizardControl)?.UpdateView(); } }
        public override string Text { get => base.Text; set { base.Text = value; (Parent as WizardControl)?.UpdateView(); } }
        internal virtual string Description => "";
    }
}
