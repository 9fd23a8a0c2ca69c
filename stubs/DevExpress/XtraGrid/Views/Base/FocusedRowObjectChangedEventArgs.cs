// Stand-in for DevExpress FocusedRowObjectChangedEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base
{
    public class FocusedRowObjectChangedEventArgs : System.EventArgs
    {
        public FocusedRowObjectChangedEventArgs(int focusedRowHandle, object row) { FocusedRowHandle = focusedRowHandle; Row = row; }
        public int FocusedRowHandle { get; }
        public object Row { get; }
    }
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);
}
