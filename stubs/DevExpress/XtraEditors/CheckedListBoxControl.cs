// Stand-in for DevExpress CheckedListBoxControl: only the members this code calls.
using System.ComponentModel;
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public int ItemCount => Items.Count;
        public object GetItem(int index) => Items[index];
        public object GetDisplayItemValue(int index) => GetItemText(Items[index]);
        // raised with the state the item is taking
        public new event Controls.ItemCheckEventHandler ItemCheck;
        protected override void OnItemCheck(ItemCheckEventArgs ice) { base.OnItemCheck(ice); ItemCheck?.Invoke(this, new Controls.ItemCheckEventArgs(ice.Index, ice.NewValue)); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
