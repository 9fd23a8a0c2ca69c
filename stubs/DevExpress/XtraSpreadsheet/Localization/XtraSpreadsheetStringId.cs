// Stand-in for DevExpress XtraSpreadsheetStringId: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraSpreadsheet.Localization
{
    public enum XtraSpreadsheetStringId { None }
}
