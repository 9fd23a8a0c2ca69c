// Stand-in for DevExpress ImageComboBoxItemCollection: only the members this code calls.
using System.Linq;
namespace DevExpress.XtraEditors.Controls
{
    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] => (ImageComboBoxItem)base[index];
        internal ImageComboBoxItem GetItem(object value) => this.OfType<ImageComboBoxItem>().FirstOrDefault(i => Equals(i.Value, value));
    }
}
