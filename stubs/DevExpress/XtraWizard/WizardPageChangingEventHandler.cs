// Stand-in for DevExpress WizardPageChangingEventHandler: only the members this code calls.
namespace DevExpress.XtraWizard
{
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);
}
