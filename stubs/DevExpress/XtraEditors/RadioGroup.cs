// Stand-in for DevExpress RadioGroup: only the members this code calls.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class RadioGroup : BaseEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemRadioGroup();
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;
        public int SelectedIndex { get => Properties.Items.GetItemIndexByValue(EditValue); set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        public event EventHandler SelectedIndexChanged;
        /// <summary>The text of the edit value (the code compares it with item values such as "NOCONTROL").</summary>
        public override string Text { get => EditValue?.ToString() ?? ""; set => EditValue = value; }
        internal override void OnEditValueChanged()
        {
            var i = SelectedIndex;
            foreach (var r in Controls.OfType<RadioButton>()) r.Checked = (int)r.Tag == i;
            base.OnEditValueChanged();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
        // one plain radio button per item, in Properties.Columns columns, in the appearance's font where it's set
        // (the designer may lay icons over the blank of an item's leading spaces, measured in that font)
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Properties.Appearance.Options.UseFont) Font = Properties.Appearance.Font;
            int n = Properties.Items.Count, cols = Math.Max(1, Properties.Columns), rows = (n + cols - 1) / cols;
            for (int i = 0; i < n; i++)
            {
                var item = Properties.Items[i];
                var r = new RadioButton { Text = item.Description, Tag = i, Enabled = item.Enabled, Checked = i == SelectedIndex, AutoSize = true, Location = new System.Drawing.Point(4 + i % cols * Width / cols, 2 + i / cols * Math.Max(18, (Height - 4) / Math.Max(1, rows))) };
                r.CheckedChanged += (s, e) => { if (r.Checked) { IsModified = true; EditValue = item.Value; } };
                Controls.Add(r);
            }
        }
    }
}
