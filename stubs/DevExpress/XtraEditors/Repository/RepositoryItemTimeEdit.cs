// Stand-in for DevExpress RepositoryItemTimeEdit: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        internal override ButtonPredefines? DefaultButton => ButtonPredefines.SpinUp;
    }
}
