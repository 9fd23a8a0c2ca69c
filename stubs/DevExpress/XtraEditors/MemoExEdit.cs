// Stand-in for DevExpress MemoExEdit: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class MemoExEdit : PopupBaseEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemMemoExEdit();
        public new RepositoryItemMemoExEdit Properties => (RepositoryItemMemoExEdit)base.Properties;
    }
}
