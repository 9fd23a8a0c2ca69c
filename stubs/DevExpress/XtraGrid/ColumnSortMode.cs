// Stand-in for DevExpress ColumnSortMode: only the members this code calls.
namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}
