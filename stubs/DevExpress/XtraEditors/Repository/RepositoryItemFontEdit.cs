// Stand-in for DevExpress RepositoryItemFontEdit: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemFontEdit : RepositoryItemComboBox
    {
    }
}
