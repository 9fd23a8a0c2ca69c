// Stand-in for DevExpress BarToggleSwitchItem: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarToggleSwitchItem : BarItem
    {
        bool isChecked;
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; OnChanged(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public event ItemClickEventHandler CheckedChanged;
        internal override void OnClick(BarItemLink link) { Checked = !Checked; base.OnClick(link); }
    }
}
