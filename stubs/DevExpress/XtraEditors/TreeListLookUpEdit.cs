// Stand-in for DevExpress TreeListLookUpEdit: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class TreeListLookUpEdit : LookUpEditBase
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemTreeListLookUpEdit();
        public new RepositoryItemTreeListLookUpEdit Properties => (RepositoryItemTreeListLookUpEdit)base.Properties;
    }
}
