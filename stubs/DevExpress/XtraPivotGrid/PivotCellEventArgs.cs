// Stand-in for DevExpress PivotCellEventArgs: only the members this code calls.
using System;

namespace DevExpress.XtraPivotGrid
{
    /// <summary>A data cell: its row/column field values, data field, value and the source rows behind it.</summary>
    public class PivotCellEventArgs : EventArgs
    {
        readonly PivotGridControl pivot;
        public PivotCellEventArgs(PivotGridControl pivot, int columnIndex, int rowIndex) { this.pivot = pivot; ColumnIndex = columnIndex; RowIndex = rowIndex; }
        public int ColumnIndex { get; }
        public int RowIndex { get; }
        public PivotGridField DataField => pivot.GetDataField(ColumnIndex, RowIndex);
        public object Value => pivot.GetCellValue(ColumnIndex, RowIndex);
        public PivotGridField[] GetColumnFields() => pivot.GetCellFields(true, ColumnIndex, RowIndex);
        public PivotGridField[] GetRowFields() => pivot.GetCellFields(false, ColumnIndex, RowIndex);
        public object GetFieldValue(PivotGridField field) => pivot.GetCellFieldValue(field, ColumnIndex, RowIndex);
        public object GetCellValue(int columnIndex, int rowIndex) => pivot.GetCellValue(columnIndex, rowIndex);
        public PivotDrillDownDataSource CreateDrillDownDataSource() => pivot.CreateDrillDownDataSource(ColumnIndex, RowIndex);
    }
}
