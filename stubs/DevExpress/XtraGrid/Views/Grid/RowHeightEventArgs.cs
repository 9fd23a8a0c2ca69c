// Stand-in for DevExpress RowHeightEventArgs: only the members this code calls.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowHeightEventArgs : RowEventArgs
    {
        public RowHeightEventArgs(int rowHandle, int rowHeight) : base(rowHandle) { RowHeight = rowHeight; }
        public int RowHeight { get; set; }
    }
    public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
}
