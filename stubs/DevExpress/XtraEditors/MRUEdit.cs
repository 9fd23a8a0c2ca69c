// Stand-in for DevExpress MRUEdit: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class MRUEdit : ComboBoxEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemMRUEdit();
        public new RepositoryItemMRUEdit Properties => (RepositoryItemMRUEdit)base.Properties;
    }
}
