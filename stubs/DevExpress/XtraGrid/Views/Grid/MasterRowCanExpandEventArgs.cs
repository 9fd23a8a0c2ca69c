// Stand-in for DevExpress MasterRowCanExpandEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class MasterRowCanExpandEventArgs : CustomMasterRowEventArgs
    {
        public MasterRowCanExpandEventArgs(int rowHandle, int relationIndex, bool allow) : base(rowHandle, relationIndex) { Allow = allow; }
        public bool Allow { get; set; } = true;
    }
    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);
}
