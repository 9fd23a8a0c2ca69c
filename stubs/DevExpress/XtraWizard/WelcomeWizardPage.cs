// Stand-in for DevExpress WelcomeWizardPage: only the members this code calls.
namespace DevExpress.XtraWizard
{
    public class WelcomeWizardPage : BaseWizardPage
    {
        public string IntroductionText { get; set; } = "";
        public string ProceedText { get; set; } = "";
        internal override string Description => IntroductionText + " " + ProceedText;
    }
}
