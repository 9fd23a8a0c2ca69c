using DevExpress.XtraGrid.Columns;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The column properties window: the view's columns, pColumn picked first.
    /// </summary>
    public class GridColumnPropertyForm : PropertyListForm
    {
        public GridColumnPropertyForm(GridColumnCollection pColumns, GridColumn pColumn)
            : base("Column Properties", pColumns, pColumn)
        {
        }
    }
}
