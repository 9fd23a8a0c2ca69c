// Stand-in for DevExpress SpreadsheetCellCancelEventArgs: only the members this code calls.
using System.ComponentModel;
using DevExpress.Spreadsheet;

namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetCellCancelEventArgs : CancelEventArgs
    {
        public SpreadsheetCellCancelEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; }
    }
}
