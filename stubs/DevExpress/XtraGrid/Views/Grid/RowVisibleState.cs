// Stand-in for DevExpress RowVisibleState: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum RowVisibleState { Hidden, Visible, Partially }
}
