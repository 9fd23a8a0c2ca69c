// Stand-in for DevExpress LookUpEdit: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class LookUpEdit : LookUpEditBase
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemLookUpEdit();
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
    }
}
