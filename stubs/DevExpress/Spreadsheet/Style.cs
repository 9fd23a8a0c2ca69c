// Stand-in for DevExpress Style: only the members this code calls.
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    // A workbook style; every style stands for the workbook's default style.
    public class Style
    {
        readonly XLWorkbook book;
        internal Style(XLWorkbook book, string name) { this.book = book; Name = name; }
        public string Name { get; }
        public SpreadsheetFont Font => new SpreadsheetFont(() => book.Style.Font, () => book.Style.Font);
    }
}
