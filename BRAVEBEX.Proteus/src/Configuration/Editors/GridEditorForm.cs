using DevExpress.XtraGrid.Views.Grid;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The grid properties window (grid lines etc.): with pViewOptionsOnly it edits the view options, else the whole view.
    /// </summary>
    public class GridEditorForm : PropertyListForm
    {
        public GridEditorForm(GridView pGridView, bool pViewOptionsOnly)
            : base("Grid Properties", new object[] { pViewOptionsOnly ? (object)pGridView.OptionsView : pGridView }, null)
        {
            cItems.Visible = false;
            cItems.SelectedIndex = 0;
        }
    }
}
