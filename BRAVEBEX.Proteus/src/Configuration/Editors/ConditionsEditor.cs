/*
 * Opens the StyleConditions window for a single grid column, owned by the given form and titled
 * with the column's caption.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The conditional formats window of one column.
    /// </summary>
    public class ConditionsEditor : StyleConditions
    {
        /// <summary>
        /// The cast throws InvalidCastException when the column's view is not a GridView.
        /// </summary>
        public ConditionsEditor(GridColumn pColumn, Form pOwner)
            : base((GridView)pColumn.View, pColumn)
        {
            Owner = pOwner;
            Text = "Conditional Formats: " + pColumn.GetCaption();
        }
    }
}
