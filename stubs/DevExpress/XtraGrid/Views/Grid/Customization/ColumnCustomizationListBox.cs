// Stand-in for DevExpress ColumnCustomizationListBox: only the members this code calls.
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.Customization
{
    public class ColumnCustomizationListBox : CustomizationListBoxBase
    {
        public ColumnCustomizationListBox(CustomizationForm form) { CustomizationForm = form; DisplayMember = "Caption"; }
        public CustomizationForm CustomizationForm { get; }
        public GridView View => CustomizationForm.View;
        public override void Populate()
        {
            Items.BeginUpdate();
            try { Items.Clear(); foreach (GridColumn c in View.Columns) if (!c.Visible && c.OptionsColumn.ShowInCustomizationForm) Items.Add(c); }
            finally { Items.EndUpdate(); }
        }
    }
}
