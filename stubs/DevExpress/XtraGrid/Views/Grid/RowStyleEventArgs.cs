// Stand-in for DevExpress RowStyleEventArgs: only the members this code calls.
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowStyleEventArgs : RowEventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance, GridRowCellState state) : base(rowHandle) { Appearance = appearance; State = state; }
        public AppearanceObject Appearance { get; }
        public GridRowCellState State { get; }
        public bool HighPriority { get; set; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
}
