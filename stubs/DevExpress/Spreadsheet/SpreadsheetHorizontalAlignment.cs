// Stand-in for DevExpress SpreadsheetHorizontalAlignment: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum SpreadsheetHorizontalAlignment { General, Left, Center, Right, Fill, Justify, CenterContinuous, Distributed }
}
