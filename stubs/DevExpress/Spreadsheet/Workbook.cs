// Stand-in for DevExpress Workbook: only the members this code calls.
using System;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    // A workbook in memory, held by ClosedXML, which also reads and writes its .xlsx files; .csv and .txt
    // files load as one sheet of text.
    public class Workbook : IWorkbook, IRangeProvider, IDisposable
    {
        public Workbook()
        {
            X = new XLWorkbook();
            Worksheets = new WorksheetCollection(this);
            Worksheets.Add("Sheet1");
        }
        internal XLWorkbook X { get; private set; }
        public WorksheetCollection Worksheets { get; }
        public DefinedNameCollection DefinedNames => new DefinedNameCollection(this, X.NamedRanges);
        public DocumentSettings DocumentSettings { get; } = new DocumentSettings();
        public StyleCollection Styles => new StyleCollection(this);
        public IRangeProvider Range => this;
        public Encoding CsvEncoding { get; set; } = Encoding.UTF8;
        internal EventHandler SelectionChanged;
        Range IRangeProvider.this[string reference] => Resolve(reference, Worksheets.ActiveWorksheet);
        Range IRangeProvider.FromLTRB(int leftColumnIndex, int topRowIndex, int rightColumnIndex, int bottomRowIndex) => Worksheets.ActiveWorksheet.FromLTRB(leftColumnIndex, topRowIndex, rightColumnIndex, bottomRowIndex);
        public void LoadDocument(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (ext == ".csv" || ext == ".txt")
            {
                X = new XLWorkbook();
                var sheet = X.Worksheets.Add(Path.GetFileNameWithoutExtension(fileName).Length > 31 ? "Sheet1" : Path.GetFileNameWithoutExtension(fileName));
                string[] lines = File.ReadAllLines(fileName, CsvEncoding);
                char sep = ext == ".txt" ? '\t' : lines.FirstOrDefault()?.Count(c => c == ';') > lines.FirstOrDefault()?.Count(c => c == ',') ? ';' : ',';
                for (int r = 0; r < lines.Length; r++)
                {
                    // Each line is split at every separator, so a quoted field that contains the
                    // separator ends up in several cells; DevExpress's CSV import keeps such a
                    // field in one cell.
                    string[] fields = lines[r].Split(sep);
                    for (int c = 0; c < fields.Length; c++) sheet.Cell(r + 1, c + 1).Value = fields[c].Trim('"');
                }
            }
            else X = new XLWorkbook(fileName);
            Worksheets.Reload();
        }
        public void SaveDocument(string fileName) => X.SaveAs(fileName);
        public void SaveDocument(Stream stream) => X.SaveAs(stream);
        public void Protect(string password, bool lockStructure, bool lockWindows) => X.Protect(lockStructure, lockWindows, password);
        public void Unprotect(string password) => X.Unprotect(password);
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub; DevExpress's Workbook holds back
        /// updates from BeginUpdate until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void Dispose() => X.Dispose();

        // A defined name (of the sheet first, then of the workbook) or a reference, with or without sheet name.
        internal Range Resolve(string reference, Worksheet sheet)
        {
            reference = reference.Trim().TrimStart('=');
            var named = sheet.X.NamedRanges.FirstOrDefault(n => n.Name == reference) ?? X.NamedRanges.FirstOrDefault(n => n.Name == reference);
            if (named != null) return ToRange(named.Ranges.First());
            int bang = reference.LastIndexOf('!');
            if (bang >= 0) { string name = reference.Substring(0, bang).Trim('\'').Replace("''", "'"); sheet = Worksheets[name]; reference = reference.Substring(bang + 1); }
            return ToRange(sheet.X.Range(reference.Replace("$", "")));
        }
        internal Range ToRange(IXLRangeBase range)
        {
            var a = range.RangeAddress;
            var sheet = Worksheets.First(w => w.X == a.Worksheet);
            return new Range(sheet, a.FirstAddress.RowNumber - 1, a.FirstAddress.ColumnNumber - 1, a.LastAddress.RowNumber - 1, a.LastAddress.ColumnNumber - 1);
        }
        internal IXLRange XRange(Range range) => range.Worksheet.X.Range(range.TopRowIndex + 1, range.LeftColumnIndex + 1, range.BottomRowIndex + 1, range.RightColumnIndex + 1);
    }
}
