// Stand-in for DevExpress FocusedRowChangedEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base
{
    public class FocusedRowChangedEventArgs : System.EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}
