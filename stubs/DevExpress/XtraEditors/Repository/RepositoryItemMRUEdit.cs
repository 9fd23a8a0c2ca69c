// Stand-in for DevExpress RepositoryItemMRUEdit: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
    }
}
