// Stand-in for DevExpress ComboBoxEdit: only the members this code calls.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : PopupBaseEdit
    {
        internal int lastIndex = -1;
        internal override RepositoryItem CreateProperties() => new RepositoryItemComboBox();
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        // the value an item stands for (image items carry their own)
        internal object ValueOf(object item) => item is ImageComboBoxItem i ? i.Value : item;
        int IndexOfValue(object value) { for (int i = 0; i < Properties.Items.Count; i++) if (Equals(ValueOf(Properties.Items[i]), value)) return i; return -1; }
        public int SelectedIndex { get => IndexOfValue(EditValue); set => EditValue = value >= 0 && value < Properties.Items.Count ? ValueOf(Properties.Items[value]) : null; }
        public object SelectedItem { get => SelectedIndex >= 0 ? Properties.Items[SelectedIndex] : null; set => SelectedIndex = Properties.Items.IndexOf(value); }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        internal override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (SelectedIndex == lastIndex) return;
            lastIndex = SelectedIndex;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Items show as choices in a context menu, unlike the DevExpress drop-down list.
        /// </summary>
        internal override void FillPopup(ContextMenuStrip menu) { foreach (var i in Properties.Items) AddChoice(menu, i?.ToString(), ValueOf(i)); }
    }
}
