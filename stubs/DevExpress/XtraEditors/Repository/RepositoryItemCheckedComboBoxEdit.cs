// Stand-in for DevExpress RepositoryItemCheckedComboBoxEdit: only the members this code calls.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupContainerEdit
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public object DataSource { get; set; }
        public string DisplayMember { get; set; } = "";
        public string ValueMember { get; set; } = "";
        internal const char SeparatorChar = ',';
        // Items, or when empty the rows of DataSource
        internal CheckedListBoxItem[] EffectiveItems()
        {
            if (Items.Count > 0 || DataSource == null) return Items.ToArray();
            return RepositoryItemLookUpEditBase.RowsOf(DataSource).Select(r => new CheckedListBoxItem(RepositoryItemLookUpEditBase.Field(r, ValueMember), RepositoryItemLookUpEditBase.Field(r, DisplayMember)?.ToString())).ToArray();
        }
        // EditValue is the checked values joined by SeparatorChar and a space
        internal static string Key(CheckedListBoxItem i) => (i.Value ?? i.Description)?.ToString();
        internal string Join(CheckedListBoxItem[] items) => string.Join(SeparatorChar + " ", items.Where(i => i.CheckState == CheckState.Checked).Select(Key));
        internal void Check(CheckedListBoxItem[] items, object editValue)
        {
            var vals = (editValue?.ToString() ?? "").Split(SeparatorChar).Select(s => s.Trim()).ToList();
            foreach (var i in items) i.CheckState = vals.Contains(Key(i)) ? CheckState.Checked : CheckState.Unchecked;
        }
    }
}
