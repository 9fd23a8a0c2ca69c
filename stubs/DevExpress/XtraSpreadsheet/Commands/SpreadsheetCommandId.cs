// Stand-in for DevExpress SpreadsheetCommandId: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraSpreadsheet.Commands
{
    public enum SpreadsheetCommandId { None }
}
