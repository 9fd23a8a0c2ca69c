// Stand-in for DevExpress SpreadsheetFontStyle: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum SpreadsheetFontStyle { Regular, Bold, Italic, BoldItalic }
}
