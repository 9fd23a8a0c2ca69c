// Stand-in for DevExpress DXMenuCheckItem: only the members this code calls.
using System;

namespace DevExpress.Utils.Menu
{
    public class DXMenuCheckItem : DXMenuItem
    {
        bool isChecked;
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; OnCheckedChanged(); } }
        public event EventHandler CheckedChanged;
        protected virtual void OnCheckedChanged() => CheckedChanged?.Invoke(this, EventArgs.Empty);
        // A click toggles the check, as the menu does.
        public override void OnClick() { Checked = !Checked; base.OnClick(); }
    }
}
