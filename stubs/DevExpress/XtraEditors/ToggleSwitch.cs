// Stand-in for DevExpress ToggleSwitch: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class ToggleSwitch : CheckEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemToggleSwitch();
        public new RepositoryItemToggleSwitch Properties => (RepositoryItemToggleSwitch)base.Properties;
        public bool IsOn { get => Checked; set => Checked = value; }
        void ShowState() { if (Properties.ShowText) Box.Text = IsOn ? Properties.OnText : Properties.OffText; }
        internal override void OnEditValueChanged() { ShowState(); base.OnEditValueChanged(); }
        protected override void OnCreateControl() { base.OnCreateControl(); ShowState(); }
    }
}
