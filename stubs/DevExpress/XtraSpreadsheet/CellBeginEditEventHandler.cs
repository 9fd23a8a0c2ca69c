// Stand-in for DevExpress CellBeginEditEventHandler: only the members this code calls.
namespace DevExpress.XtraSpreadsheet
{
    public delegate void CellBeginEditEventHandler(object sender, SpreadsheetCellCancelEventArgs e);
}
