// Stand-in for DevExpress SpreadsheetVerticalAlignment: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum SpreadsheetVerticalAlignment { Top, Center, Bottom, Justify, Distributed }
}
