// Stand-in for DevExpress WizardPageChangingEventArgs: only the members this code calls.
namespace DevExpress.XtraWizard
{
    public class WizardPageChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; }
    }
}
