// Stand-in for DevExpress RepositoryItemImageEdit: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        internal override ButtonPredefines? DefaultButton => ButtonPredefines.DropDown;
    }
}
