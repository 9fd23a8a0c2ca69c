// Stand-in for DevExpress SpreadsheetCellEventArgs: only the members this code calls.
using System;
using DevExpress.Spreadsheet;

namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetCellEventArgs : EventArgs
    {
        public SpreadsheetCellEventArgs(Cell cell, CellValue oldValue) { Cell = cell; OldValue = oldValue; }
        public Cell Cell { get; }
        public CellValue Value => Cell.Value;
        public CellValue OldValue { get; }
    }
}
