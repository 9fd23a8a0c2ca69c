// Stand-in for DevExpress ImageComboBoxEdit: only the members this code calls.
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemImageComboBox();
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        // typed text selects the item with that description
        internal override void ParseText(string text) { var i = Properties.Items.OfType<ImageComboBoxItem>().FirstOrDefault(x => x.Description == text); if (i != null) EditValue = i.Value; }
    }
}
