// Stand-in for DevExpress ColumnSortOrder: only the members this code calls.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
