/*
 * Contract for code that builds a DevExpress repository editor for a grid column, given its view,
 * column and string parameters.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace BRAVEBEX.Proteus.Configuration.CodeExtensions
{
    public interface IGridEditorExtension
    {
        RepositoryItem CreateGridEditorControl(BaseView pView, GridColumn pColumn, string[] pParameters);
    }
}
