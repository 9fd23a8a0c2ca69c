// Stand-in for DevExpress DrawFocusRectStyle: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus, Default }
}
