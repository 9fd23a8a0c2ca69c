// Stand-in for DevExpress RepositoryItemLookUpEdit: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        internal override BaseEdit CreateEditor() => new LookUpEdit();
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
    }
}
