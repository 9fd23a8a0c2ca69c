// Stand-in for DevExpress RowObjectEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base
{
    public class RowObjectEventArgs : RowEventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) : base(rowHandle) { Row = row; }
        public object Row { get; }
    }
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
}
