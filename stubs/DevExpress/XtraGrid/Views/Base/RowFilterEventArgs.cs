// Stand-in for DevExpress RowFilterEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base
{
    public class RowFilterEventArgs : System.EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible) { ListSourceRow = listSourceRow; Visible = visible; }
        public int ListSourceRow { get; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
}
