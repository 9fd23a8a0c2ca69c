// Stand-in for DevExpress BarEditItem: only the members this code calls.
using System;

namespace DevExpress.XtraBars
{
    public class BarEditItem : BarItem
    {
        object editValue;
        public DevExpress.XtraEditors.Repository.RepositoryItem Edit { get; set; }
        public object EditValue { get => editValue; set { if (Equals(editValue, value)) return; editValue = value; EditValueChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler EditValueChanged;
        /// <summary>
        /// The shown editor ignores Width, unlike in DevExpress.
        /// </summary>
        public int Width { get; set; }
        public string ShortcutKeyDisplayString { get; set; }
    }
}
