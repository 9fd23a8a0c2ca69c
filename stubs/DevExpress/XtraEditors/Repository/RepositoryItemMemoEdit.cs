// Stand-in for DevExpress RepositoryItemMemoEdit: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
    }
}
