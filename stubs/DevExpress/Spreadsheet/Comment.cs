// Stand-in for DevExpress Comment: only the members this code calls.
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    public class Comment
    {
        readonly IXLCell cell;
        internal Comment(Worksheet worksheet, IXLCell cell) { this.cell = cell; Reference = worksheet.Cells[cell.Address.RowNumber - 1, cell.Address.ColumnNumber - 1]; }
        public Cell Reference { get; }
        public string Author { get => cell.Comment.Author; set => cell.Comment.Author = value; }
        public string Text => cell.Comment.Text;
        public bool Visible { get => cell.Comment.Visible; set => cell.Comment.Visible = value; }
    }
}
