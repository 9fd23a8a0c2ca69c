// Stand-in for DevExpress LookUpEditBase: only the members this code calls.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class LookUpEditBase : PopupBaseEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemLookUpEditBase();
        public new RepositoryItemLookUpEditBase Properties => (RepositoryItemLookUpEditBase)base.Properties;
        // typed text selects the row with that display text
        internal override void ParseText(string text) { var k = Properties.GetKeyValueByDisplayText(text); if (k != null) EditValue = k; }
        /// <summary>
        /// Rows show as menu choices by display text, not as the DevExpress drop-down grid of
        /// columns.
        /// </summary>
        internal override void FillPopup(ContextMenuStrip menu)
        {
            foreach (var r in Properties.Rows) AddChoice(menu, RepositoryItemLookUpEditBase.Field(r, Properties.DisplayMember)?.ToString(), RepositoryItemLookUpEditBase.Field(r, Properties.ValueMember));
        }
        public object GetSelectedDataRow() => Properties.GetDataSourceRowByKeyValue(EditValue);
        public object GetColumnValue(string fieldName) => RepositoryItemLookUpEditBase.Field(GetSelectedDataRow(), fieldName);
        public void RefreshEditValue() => OnEditValueChanged();
    }
}
