// Stand-in for DevExpress GridOptionsFind: only the members this code calls.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsFind : ColumnViewOptionsFind
    {
    }
}
