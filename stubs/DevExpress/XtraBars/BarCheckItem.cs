// Stand-in for DevExpress BarCheckItem: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarCheckItem : BarBaseButtonItem
    {
        bool isChecked;
        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; OnChanged(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public event ItemClickEventHandler CheckedChanged;
        // A click toggles the check before the click is reported.
        internal override void OnClick(BarItemLink link) { Checked = !Checked; base.OnClick(link); }
    }
}
