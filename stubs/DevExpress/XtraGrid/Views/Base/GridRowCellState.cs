// Stand-in for DevExpress GridRowCellState: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base
{
    [System.Flags]
    public enum GridRowCellState { Default = 0, Dirty = 1, Focused = 2, Selected = 4, FocusedCell = 8, FocusedAndGridFocused = 16, GridFocused = 32, Even = 64, Odd = 128 }
}
