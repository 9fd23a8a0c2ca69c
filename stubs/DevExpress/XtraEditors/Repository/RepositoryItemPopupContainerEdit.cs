// Stand-in for DevExpress RepositoryItemPopupContainerEdit: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
    }
}
