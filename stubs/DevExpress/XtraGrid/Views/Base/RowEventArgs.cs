// Stand-in for DevExpress RowEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base
{
    public class RowEventArgs : System.EventArgs
    {
        public RowEventArgs() { }
        public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
    public delegate void RowEventHandler(object sender, RowEventArgs e);
}
