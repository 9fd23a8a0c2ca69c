// Stand-in for DevExpress Worksheet: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using DevExpress.Spreadsheet.Charts;

namespace DevExpress.Spreadsheet
{
    // A worksheet over ClosedXML's sheet. Charts, pivot tables and shapes are kept as lists (a loaded
    // file brings none of them).
    public class Worksheet : IRangeProvider
    {
        internal Worksheet(Workbook workbook, IXLWorksheet sheet)
        {
            Book = workbook; X = sheet;
            Cells = new CellCollection(this); Columns = new ColumnCollection(this); Rows = new RowCollection(this);
            Comments = new CommentCollection(this); ActiveView = new WorksheetView(this); selectedCell = Cells[0, 0];
        }
        internal IXLWorksheet X { get; }
        internal Workbook Book { get; }
        public IWorkbook Workbook => Book;
        public string Name { get => X.Name; set => X.Name = value; }
        public object Tag { get; set; }
        public CellCollection Cells { get; }
        public ColumnCollection Columns { get; }
        public RowCollection Rows { get; }
        public CommentCollection Comments { get; }
        public WorksheetView ActiveView { get; }
        public ConditionalFormattingCollection ConditionalFormattings { get; } = new ConditionalFormattingCollection();
        public CustomCellInplaceEditorCollection CustomCellInplaceEditors { get; } = new CustomCellInplaceEditorCollection();
        public HyperlinkCollection Hyperlinks { get; } = new HyperlinkCollection();
        public WorksheetDataBindingCollection DataBindings { get; } = new WorksheetDataBindingCollection();
        public List<Chart> Charts { get; } = new List<Chart>();
        public List<PivotTable> PivotTables { get; } = new List<PivotTable>();
        public List<Shape> Shapes { get; } = new List<Shape>();
        public DefinedNameCollection DefinedNames => new DefinedNameCollection(Book, X.NamedRanges);
        Range selectedCell;
        public Range SelectedCell { get => selectedCell; set { selectedCell = value; Book.SelectionChanged?.Invoke(Book, System.EventArgs.Empty); } }
        public IRangeProvider Range => this;
        // A defined name of the sheet or the workbook, or a reference such as "B2", "A1:C3" or "Sheet2!A1".
        public Range this[string reference] => Book.Resolve(reference, this);
        public Cell this[int rowIndex, int columnIndex] => Cells[rowIndex, columnIndex];
        public Range FromLTRB(int leftColumnIndex, int topRowIndex, int rightColumnIndex, int bottomRowIndex) => new Range(this, topRowIndex, leftColumnIndex, bottomRowIndex, rightColumnIndex);
        public bool IsProtected => X.IsProtected;
        /// <summary>
        /// The permissions argument is ignored, and ClosedXML's default protection is used;
        /// DevExpress applies the given permissions to the protected sheet.
        /// </summary>
        public void Protect(string password, WorksheetProtectionPermissions permissions) => X.Protect(password);
        public void Unprotect(string password) => X.Unprotect(password);
        public void FreezeRows(int rowOffset) => X.SheetView.FreezeRows(rowOffset + 1);
        public void FreezeColumns(int columnOffset) => X.SheetView.FreezeColumns(columnOffset + 1);
        public void InsertCells(Range range, InsertCellsMode mode)
        {
            var r = Book.XRange(range);
            switch (mode)
            {
                case InsertCellsMode.EntireRow: X.Row(range.TopRowIndex + 1).InsertRowsAbove(range.RowCount); break;
                case InsertCellsMode.EntireColumn: X.Column(range.LeftColumnIndex + 1).InsertColumnsBefore(range.ColumnCount); break;
                case InsertCellsMode.ShiftCellsRight: r.InsertColumnsBefore(range.ColumnCount); break;
                default: r.InsertRowsAbove(range.RowCount); break;
            }
        }
        /// <summary>
        /// Both ScrollTo overloads do nothing in this stub; in DevExpress they scroll the worksheet
        /// view to the given cell or range.
        /// </summary>
        public void ScrollTo(Range range) { }
        public void ScrollTo(int rowIndex, int columnIndex) { }
        // The used cells whose text holds the given text, whatever its case.
        public IEnumerable<Cell> Search(string text) => X.CellsUsed().Where(c => c.GetFormattedString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
            .Select(c => Cells[c.Address.RowNumber - 1, c.Address.ColumnNumber - 1]).ToList();
        // Plain: no subtotal rows are inserted.
        public void Subtotal(Range range, int groupByColumn, List<int> subtotalColumnsList, int functionCode, string subtotalText) { }
        public void Clear(Range range) => Book.XRange(range).Clear();
        public CellValue GetCellValue(int columnIndex, int rowIndex) => Cells[rowIndex, columnIndex].Value;
    }
}
