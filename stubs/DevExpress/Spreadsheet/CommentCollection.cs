// Stand-in for DevExpress CommentCollection: only the members this code calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    // The cell comments of a worksheet, as ClosedXML keeps them.
    public class CommentCollection : IEnumerable<Comment>
    {
        readonly Worksheet worksheet;
        internal CommentCollection(Worksheet worksheet) { this.worksheet = worksheet; }
        public int Count => this.Count();
        public Comment Add(Range range, string author, string text)
        {
            var cell = range.First;
            cell.Comment.Author = author;
            cell.Comment.AddText(text);
            return new Comment(worksheet, cell);
        }
        public IList<Comment> GetComments(Range range) => this.Where(c => c.Reference.RowIndex >= range.TopRowIndex && c.Reference.RowIndex <= range.BottomRowIndex && c.Reference.ColumnIndex >= range.LeftColumnIndex && c.Reference.ColumnIndex <= range.RightColumnIndex).ToList();
        public void Clear() => worksheet.X.DeleteComments();
        public IEnumerator<Comment> GetEnumerator() => worksheet.X.CellsUsed(XLCellsUsedOptions.Comments).Where(c => c.HasComment).Select(c => new Comment(worksheet, c)).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
