// Stand-in for DevExpress SpinEdit: only the members this code calls.
using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit() => EditValue = 0m;
        internal override RepositoryItem CreateProperties() => new RepositoryItemSpinEdit();
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        public decimal Value { get => EditValue == null || EditValue == DBNull.Value ? 0 : Convert.ToDecimal(EditValue); set => EditValue = value; }
        internal override void ParseText(string text) { if (decimal.TryParse(text, out var d)) EditValue = d; }
        /// <summary>
        /// Every click steps up here; DevExpress spin buttons also step down and respect MinValue.
        /// </summary>
        internal override void OnEditorButtonClick(EditorButton button) => Value = Properties.MaxValue > Properties.MinValue ? Math.Min(Properties.MaxValue, Value + Properties.Increment) : Value + Properties.Increment;
    }
}
