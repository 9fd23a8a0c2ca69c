// Stand-in for DevExpress RepositoryItemHyperLinkEdit: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        internal override ButtonPredefines? DefaultButton => null;
        public string Caption { get; set; } = "";
    }
}
