// Stand-in for DevExpress CustomMasterRowEventArgs: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class CustomMasterRowEventArgs : System.EventArgs
    {
        public CustomMasterRowEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
        public int RowHandle { get; }
        public int RelationIndex { get; }
    }
    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
}
