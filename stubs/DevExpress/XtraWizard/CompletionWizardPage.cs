// Stand-in for DevExpress CompletionWizardPage: only the members this code calls.
namespace DevExpress.XtraWizard
{
    public class CompletionWizardPage : BaseWizardPage
    {
        public string FinishText { get; set; } = "";
        public string ProceedText { get; set; } = "";
        internal override string Description => FinishText + " " + ProceedText;
    }
}
