// Stand-in for DevExpress RepositoryItemComboBox: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        internal override BaseEdit CreateEditor() => new ComboBoxEdit();
        public RepositoryItemComboBox() { Items = CreateItems(); }
        internal virtual ComboBoxItemCollection CreateItems() => new ComboBoxItemCollection();
        public ComboBoxItemCollection Items { get; }
        public int DropDownRows { get; set; } = 7;
        public bool Sorted { get; set; }
    }
}
