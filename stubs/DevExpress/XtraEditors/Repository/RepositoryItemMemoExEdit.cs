// Stand-in for DevExpress RepositoryItemMemoExEdit: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        internal override ButtonPredefines? DefaultButton => ButtonPredefines.DropDown;
        public bool ShowIcon { get; set; } = true;
    }
}
