// Stand-in for DevExpress RepositoryItemColorEdit: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public ColorText ColorText { get; set; } = ColorText.Native;
        public bool StoreColorAsInteger { get; set; }
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowCustomColors { get; set; } = true;
    }
}
