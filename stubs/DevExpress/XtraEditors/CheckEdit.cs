// Stand-in for DevExpress CheckEdit: only the members this code calls.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class CheckEdit : BaseEdit
    {
        internal readonly CheckBox Box = new CheckBox { Dock = DockStyle.Fill };
        bool syncing;
        public CheckEdit()
        {
            Controls.Add(Box);
            SetEditValueSilently(Properties.ValueUnchecked);
            Box.CheckStateChanged += (s, e) => { if (syncing) return; IsModified = true; CheckState = Box.CheckState; };
            Size = new System.Drawing.Size(75, 19);
        }
        internal override RepositoryItem CreateProperties() => new RepositoryItemCheckEdit();
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        static bool Same(object a, object b) => Equals(a, b) || a != null && b != null && Convert.ToString(a) == Convert.ToString(b);
        // EditValue is ValueChecked, ValueUnchecked or ValueGrayed
        public CheckState CheckState
        {
            get => Same(EditValue, Properties.ValueChecked) ? CheckState.Checked : Same(EditValue, Properties.ValueUnchecked) ? CheckState.Unchecked : Properties.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
            set => EditValue = value == CheckState.Checked ? Properties.ValueChecked : value == CheckState.Unchecked || !Properties.AllowGrayed ? Properties.ValueUnchecked : Properties.ValueGrayed;
        }
        public bool Checked { get => CheckState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public event EventHandler CheckedChanged;
        internal override void OnEditValueChanged()
        {
            syncing = true;
            try { Box.ThreeState = Properties.AllowGrayed; Box.CheckState = CheckState; } finally { syncing = false; }
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
        internal override void OnPropertiesChanged() => Box.AutoCheck = !Properties.ReadOnly;
        public override string Text { get => Properties.Caption; set => Box.Text = Properties.Caption = value; }
        protected override void OnCreateControl() { base.OnCreateControl(); Box.Text = Properties.Caption; }
    }
}
