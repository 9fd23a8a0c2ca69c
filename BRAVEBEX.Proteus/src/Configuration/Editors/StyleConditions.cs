/*
 * Lists a grid view's format conditions in a property list, optionally only one column's
 * conditions, and keeps the list and the view's FormatConditions collection in step. Add and
 * Remove change both the list and the view. A property edit refreshes the text of the selected
 * entry. The list holds the same condition objects as the view, so edits in the property grid act
 * on the view directly.
 */
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The conditional formats window of a grid view: its format conditions (of one column, when given), added, removed
    /// and changed in place.
    /// </summary>
    public class StyleConditions : PropertyListForm
    {
        public StyleConditions(GridView pGridView)
            : this(pGridView, null)
        {
        }

        /// <summary>
        /// The list is filtered once, here: a null column keeps every condition, and otherwise only
        /// the conditions whose Column is that column are kept.
        /// </summary>
        protected StyleConditions(GridView pGridView, GridColumn pColumn)
            : base("Conditional Formats", pGridView.FormatConditions.Where(c => pColumn == null || c.Column == pColumn).ToArray(), null)
        {
            cItems.Format += (s, e) =>
            {
                StyleFormatCondition vCondition = (StyleFormatCondition)e.ListItem;
                // Example text: "Amount: Greater 100". A condition without a column shows "(row)",
                // and an Expression condition shows its expression instead of Value1.
                e.Value = string.Format("{0}: {1} {2}", vCondition.Column == null ? "(row)" : vCondition.Column.GetCaption(), vCondition.Condition, vCondition.Condition == FormatConditionEnum.Expression ? vCondition.Expression : vCondition.Value1);
            };
            // Putting the item back into its own slot makes the list box format it again, so its
            // text follows the edited properties.
            cProperties.PropertyValueChanged += (s, e) => cItems.Items[cItems.SelectedIndex] = cItems.SelectedItem;
            SimpleButton vRemove = new SimpleButton { Text = "Remove" };
            vRemove.Click += (s, e) =>
            {
                if (cItems.SelectedItem == null) return;
                pGridView.FormatConditions.Remove((StyleFormatCondition)cItems.SelectedItem);
                cItems.Items.Remove(cItems.SelectedItem);
                // LayoutChanged makes the view redraw without the removed condition.
                pGridView.LayoutChanged();
            };
            SimpleButton vAdd = new SimpleButton { Text = "Add" };
            vAdd.Click += (s, e) =>
            {
                // The new condition gets the window's column, which is null when the window shows
                // every column.
                StyleFormatCondition vCondition = new StyleFormatCondition { Column = pColumn };
                pGridView.FormatConditions.Add(vCondition);
                // Items.Add returns the new index, so the new condition is selected for editing.
                cItems.SelectedIndex = cItems.Items.Add(vCondition);
            };
            cButtons.Controls.Add(vRemove);
            cButtons.Controls.Add(vAdd);
            // Selecting the first entry, when there is one, fills the property grid at once.
            if (cItems.Items.Count > 0) cItems.SelectedIndex = 0;
        }
    }
}
