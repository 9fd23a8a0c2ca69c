// Stand-in for DevExpress MRUEdit: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class MRUEdit : ComboBoxEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemMRUEdit();
        public new RepositoryItemMRUEdit Properties => (RepositoryItemMRUEdit)base.Properties;
        // a validated text goes to the top of the items, once (its index is now 0)
        protected override void OnValidated(System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(Text)) { Properties.Items.Remove(Text); Properties.Items.Insert(0, Text); lastIndex = 0; }
            base.OnValidated(e);
        }
    }
}
