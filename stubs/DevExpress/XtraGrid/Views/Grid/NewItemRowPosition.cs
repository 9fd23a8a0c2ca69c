// Stand-in for DevExpress NewItemRowPosition: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }
}
