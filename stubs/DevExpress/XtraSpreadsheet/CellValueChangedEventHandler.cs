// Stand-in for DevExpress CellValueChangedEventHandler: only the members this code calls.
namespace DevExpress.XtraSpreadsheet
{
    public delegate void CellValueChangedEventHandler(object sender, SpreadsheetCellEventArgs e);
}
