// Stand-in for DevExpress GridMultiSelectMode: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
}
