// Stand-in for DevExpress CellToolTipInfo: only the members this code calls.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    // A tooltip key for one grid cell: equal for the same row, column and text.
    public class CellToolTipInfo
    {
        public CellToolTipInfo(int rowHandle, GridColumn column, object cellObject) { RowHandle = rowHandle; Column = column; CellObject = cellObject; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellObject { get; }
        public override bool Equals(object obj) => obj is CellToolTipInfo c && c.RowHandle == RowHandle && c.Column == Column && Equals(c.CellObject, CellObject);
        public override int GetHashCode() => RowHandle ^ (Column?.GetHashCode() ?? 0);
    }
}
