using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;

namespace Proteus
{
    /// <summary>
    /// Attaches itself to a grid view: its column header menu gets a "Columns" submenu with one
    /// check item per column, which shows or hides that column.
    /// </summary>
    public class GridViewQuickColumnCustomization
    {
        public GridViewQuickColumnCustomization(GridView pGridView)
        {
            pGridView.PopupMenuShowing += (s, e) =>
            {
                if (!(e.Menu is GridViewColumnMenu)) return;
                DXSubMenuItem lColumnsItem = new DXSubMenuItem("Columns") { BeginGroup = true };
                foreach (GridColumn lColumn in pGridView.Columns)
                {
                    if (!lColumn.OptionsColumn.ShowInCustomizationForm) continue;
                    DXMenuCheckItem lItem = new DXMenuCheckItem(lColumn.GetCaption()) { Checked = lColumn.Visible };
                    lItem.CheckedChanged += (s2, e2) => lColumn.Visible = lItem.Checked;
                    lColumnsItem.Items.Add(lItem);
                }
                e.Menu.Items.Add(lColumnsItem);
            };
        }
    }
}
