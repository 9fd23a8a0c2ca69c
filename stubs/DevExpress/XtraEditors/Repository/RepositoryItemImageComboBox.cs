// Stand-in for DevExpress RepositoryItemImageComboBox: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        internal override BaseEdit CreateEditor() => new ImageComboBoxEdit();
        internal override ComboBoxItemCollection CreateItems() => new ImageComboBoxItemCollection();
        public new ImageComboBoxItemCollection Items => (ImageComboBoxItemCollection)base.Items;
        public object SmallImages { get; set; }
        internal override string GetDisplayText(object editValue) => Items.GetItem(editValue)?.Description ?? base.GetDisplayText(editValue);
    }
}
