// Stand-in for DevExpress HyperLinkEdit: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class HyperLinkEdit : ButtonEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemHyperLinkEdit();
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;
    }
}
