// Stand-in for DevExpress PivotGridCells: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public class PivotGridCells
    {
        readonly PivotGridControl owner;
        internal PivotGridCells(PivotGridControl owner) { this.owner = owner; }
        public int ColumnCount => owner.ColumnCount;
        public int RowCount => owner.RowCount;
        /// <summary>The cell at these data-cell indexes, or null outside the table.</summary>
        public PivotCellEventArgs GetCellInfo(int columnIndex, int rowIndex) =>
            columnIndex >= 0 && rowIndex >= 0 && columnIndex < ColumnCount && rowIndex < RowCount ? new PivotCellEventArgs(owner, columnIndex, rowIndex) : null;
    }
}
