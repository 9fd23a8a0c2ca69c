// Stand-in for DevExpress WizardPageCollection: only the members this code calls.
namespace DevExpress.XtraWizard
{
    public class WizardPageCollection : System.Collections.ObjectModel.Collection<BaseWizardPage>
    {
        readonly WizardControl owner;
        public WizardPageCollection(WizardControl owner) { this.owner = owner; }
        public void AddRange(BaseWizardPage[] pages) { foreach (var p in pages) Add(p); }
        protected override void InsertItem(int index, BaseWizardPage item) { base.InsertItem(index, item); owner.OnPageAdded(item); }
    }
}
