// Stand-in for DevExpress InitNewRowEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base
{
    public class InitNewRowEventArgs : RowEventArgs
    {
        public InitNewRowEventArgs(int rowHandle) : base(rowHandle) { }
    }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
}
