// Stand-in for DevExpress TrackBarControl: only the members this code calls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class TrackBarControl : BaseEdit, ISupportInitialize
    {
        readonly TrackBar box = new TrackBar { Dock = DockStyle.Fill };
        bool syncing;
        public TrackBarControl()
        {
            Controls.Add(box);
            SetEditValueSilently(0);
            box.ValueChanged += (s, e) => { if (syncing) return; IsModified = true; EditValue = box.Value; };
        }
        internal override RepositoryItem CreateProperties() => new RepositoryItemTrackBar();
        public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)base.Properties;
        public int Value { get => EditValue == null || EditValue == DBNull.Value || "".Equals(EditValue) ? 0 : Convert.ToInt32(EditValue); set => EditValue = value; }
        internal override void OnEditValueChanged() { Sync(); base.OnEditValueChanged(); }
        void Sync()
        {
            syncing = true;
            try
            {
                box.Minimum = Properties.Minimum; box.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
                box.SmallChange = Properties.SmallChange; box.LargeChange = Properties.LargeChange; box.TickStyle = Properties.TickStyle;
                box.Value = Math.Min(box.Maximum, Math.Max(box.Minimum, Value));
            }
            finally { syncing = false; }
        }
        protected override void OnCreateControl() { base.OnCreateControl(); Sync(); }
        /// <summary>
        /// Both do nothing here, while in DevExpress they bracket initialization and defer updates
        /// until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
