// Stand-in for DevExpress Range: only the members this code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    // A block of cells of a worksheet (indexes from 0) over ClosedXML's sheet: values and formats read
    // from the top-left cell and write to every cell.
    public class Range : IEnumerable<Cell>
    {
        readonly bool absolute;
        internal Range(Worksheet worksheet, int top, int left, int bottom, int right, bool absolute = false)
        {
            Worksheet = worksheet; TopRowIndex = top; LeftColumnIndex = left; BottomRowIndex = bottom; RightColumnIndex = right; this.absolute = absolute;
        }
        public Worksheet Worksheet { get; }
        public int TopRowIndex { get; }
        public int LeftColumnIndex { get; }
        public int BottomRowIndex { get; }
        public int RightColumnIndex { get; }
        public int RowCount => BottomRowIndex - TopRowIndex + 1;
        public int ColumnCount => RightColumnIndex - LeftColumnIndex + 1;
        internal virtual IXLRangeBase X => Worksheet.X.Range(TopRowIndex + 1, LeftColumnIndex + 1, BottomRowIndex + 1, RightColumnIndex + 1);
        internal IXLCell First => Worksheet.X.Cell(TopRowIndex + 1, LeftColumnIndex + 1);
        public Cell this[int rowOffset, int columnOffset] => new Cell(Worksheet, TopRowIndex + rowOffset, LeftColumnIndex + columnOffset);
        public Cell this[int position] => this[position / ColumnCount, position % ColumnCount];
        public virtual CellValue Value { get => this[0, 0].Value; set { foreach (var c in this) c.SetValue(value?.ToObject()); } }
        // The value as its number format shows it (a date under a format for numbers as a short date); a boolean as TRUE or FALSE.
        public string DisplayText
        {
            get
            {
                var value = this[0, 0].Value; var format = new ExcelNumberFormat.NumberFormat(First.Style.NumberFormat.Format);
                if (value.IsBoolean) return value.BooleanValue ? "TRUE" : "FALSE";
                if (value.IsDateTime && !format.IsDateTimeFormat) return value.DateTimeValue.ToShortDateString();
                return value.IsNumeric || value.IsDateTime ? format.Format(value.ToObject(), System.Globalization.CultureInfo.CurrentCulture) : value.ToString();
            }
        }
        // A formula starting with "=" is kept as a formula (in R1C1 style where the workbook uses it); other text is a value.
        public string Formula
        {
            get => First.HasFormula ? "=" + First.FormulaA1 : this[0, 0].Value.ToString();
            set
            {
                if (value == null || !value.StartsWith("=")) { Value = value; return; }
                if (Worksheet.Book.DocumentSettings.R1C1ReferenceStyle) X.FormulaR1C1 = value.Substring(1); else X.FormulaA1 = value.Substring(1);
            }
        }
        public string ArrayFormula { get => Formula; set => Formula = value; }
        public string NumberFormat { get => First.Style.NumberFormat.Format; set => X.Style.NumberFormat.Format = value; }
        public Color FillColor
        {
            get => ToColor(First.Style.Fill.BackgroundColor);
            set => X.Style.Fill.BackgroundColor = value.IsEmpty || value.A == 0 ? XLColor.NoColor : XLColor.FromColor(value);
        }
        public SpreadsheetFont Font => new SpreadsheetFont(() => First.Style.Font, () => X.Style.Font);
        public Alignment Alignment => new Alignment(this);
        public Borders Borders => new Borders(this);
        public Protection Protection => new Protection(this);
        // Giving a range a name defines that name in the workbook.
        public string Name
        {
            get { string r = GetReferenceA1(ReferenceElement.RowAbsolute | ReferenceElement.ColumnAbsolute | ReferenceElement.IncludeSheetName); return Worksheet.Book.DefinedNames.FirstOrDefault(d => d.RefersTo.TrimStart('=') == r)?.Name ?? ""; }
            set => Worksheet.Book.DefinedNames.Add(value, GetReferenceA1(ReferenceElement.RowAbsolute | ReferenceElement.ColumnAbsolute | ReferenceElement.IncludeSheetName));
        }
        public virtual double ColumnWidth { get => Worksheet.Columns[LeftColumnIndex].ColumnWidth; set { for (int c = LeftColumnIndex; c <= RightColumnIndex; c++) Worksheet.Columns[c].ColumnWidth = value; } }
        public virtual double RowHeight { get => Worksheet.Rows[TopRowIndex].RowHeight; set { for (int r = TopRowIndex; r <= BottomRowIndex; r++) Worksheet.Rows[r].RowHeight = value; } }
        public Range Offset(int rowOffset, int columnOffset) => new Range(Worksheet, TopRowIndex + rowOffset, LeftColumnIndex + columnOffset, BottomRowIndex + rowOffset, RightColumnIndex + columnOffset);
        public Range CurrentRegion => Worksheet.Book.ToRange(First.CurrentRegion);
        public Range GetRangeWithAbsoluteReference() => new Range(Worksheet, TopRowIndex, LeftColumnIndex, BottomRowIndex, RightColumnIndex, true);
        public string GetReferenceA1() => GetReferenceA1(absolute ? ReferenceElement.RowAbsolute | ReferenceElement.ColumnAbsolute : ReferenceElement.None);
        public string GetReferenceA1(ReferenceElement options)
        {
            string c = (options & ReferenceElement.ColumnAbsolute) != 0 ? "$" : "", r = (options & ReferenceElement.RowAbsolute) != 0 ? "$" : "";
            string reference = c + XLHelper.GetColumnLetterFromNumber(LeftColumnIndex + 1) + r + (TopRowIndex + 1);
            if (RowCount > 1 || ColumnCount > 1) reference += ":" + c + XLHelper.GetColumnLetterFromNumber(RightColumnIndex + 1) + r + (BottomRowIndex + 1);
            if ((options & ReferenceElement.IncludeSheetName) == 0) return reference;
            string sheet = System.Text.RegularExpressions.Regex.IsMatch(Worksheet.Name, "^[A-Za-z_][A-Za-z0-9_.]*$") ? Worksheet.Name : "'" + Worksheet.Name.Replace("'", "''") + "'";
            return sheet + "!" + reference;
        }
        public IList<Range> GetMergedRanges() => Worksheet.X.MergedRanges.Where(m => m.Intersects(X)).Select(m => Worksheet.Book.ToRange(m)).ToList();
        public void Merge() => X.Merge();
        public void SetInsideBorders(Color color, BorderLineStyle style) { var b = X.Style.Border; b.InsideBorder = Borders.ToXL(style); b.InsideBorderColor = XLColor.FromColor(color); }
        public void Clear() => X.Clear();
        public void AutoFitColumns() { for (int c = LeftColumnIndex; c <= RightColumnIndex; c++) Worksheet.Columns[c].AutoFit(); }
        public void AutoFitRows() { for (int r = TopRowIndex; r <= BottomRowIndex; r++) Worksheet.Rows[r].AutoFit(); }
        public void Insert(InsertCellsMode mode) => Worksheet.InsertCells(this, mode);
        /// <summary>
        /// skipBlanks is ignored in this stub, so blank source cells still overwrite the target; in
        /// DevExpress, true leaves target cells under blank source cells as they are.
        /// </summary>
        public void CopyFrom(Range source, PasteSpecial pasteSpecial, bool skipBlanks) => CopyFrom(source, pasteSpecial);
        /// <summary>
        /// Only the Values and NumberFormats flags have any effect in this stub; DevExpress also
        /// applies the other PasteSpecial flags, such as Formulas and Borders.
        /// </summary>
        public void CopyFrom(Range source, PasteSpecial pasteSpecial)
        {
            for (int r = 0; r < Math.Min(RowCount, source.RowCount); r++)
                for (int c = 0; c < Math.Min(ColumnCount, source.ColumnCount); c++)
                {
                    IXLCell from = source[r, c].First, to = this[r, c].First;
                    if ((pasteSpecial & PasteSpecial.Values) != 0) to.Value = from.Value;
                    // The whole cell style is copied here, including font, fill and borders;
                    // DevExpress's NumberFormats flag pastes only the number format.
                    if ((pasteSpecial & PasteSpecial.NumberFormats) != 0) to.Style = from.Style;
                }
        }
        public IEnumerator<Cell> GetEnumerator()
        {
            for (int r = 0; r < RowCount; r++) for (int c = 0; c < ColumnCount; c++) yield return this[r, c];
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        // A plain ARGB colour (ClosedXML gives a named one, such as Color.Red, for a colour read from a file).
        internal static Color ToColor(XLColor color) { try { return color == null || color == XLColor.NoColor ? Color.Empty : Color.FromArgb(color.Color.ToArgb()); } catch (Exception) { return Color.Empty; } }
    }
}
