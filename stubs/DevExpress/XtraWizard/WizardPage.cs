// Stand-in for DevExpress WizardPage: only the members this code calls.
namespace DevExpress.XtraWizard
{
    public class WizardPage : BaseWizardPage
    {
        public string DescriptionText { get; set; } = "";
        internal override string Description => DescriptionText;
    }
}
