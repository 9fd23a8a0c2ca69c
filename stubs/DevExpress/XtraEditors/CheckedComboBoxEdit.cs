// Stand-in for DevExpress CheckedComboBoxEdit: only the members this code calls.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class CheckedComboBoxEdit : PopupContainerEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemCheckedComboBoxEdit();
        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;
        // EditValue is the text of the checked values; setting it checks the items it names
        internal override void OnEditValueChanged() { Properties.Check(Properties.Items.ToArray(), EditValue); base.OnEditValueChanged(); }
        internal override void FillPopup(ContextMenuStrip menu)
        {
            var items = Properties.EffectiveItems();
            Properties.Check(items, EditValue);
            foreach (var i in items)
            {
                var mi = new ToolStripMenuItem(i.ToString()) { CheckOnClick = true, Checked = i.CheckState == CheckState.Checked, Enabled = i.Enabled };
                mi.CheckedChanged += (s, e) => { i.CheckState = mi.CheckState; EditValue = Properties.Join(items); };
                menu.Items.Add(mi);
            }
        }
    }
}
