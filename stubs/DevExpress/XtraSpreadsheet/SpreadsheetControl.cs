// Stand-in for DevExpress SpreadsheetControl: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraSpreadsheet.Menu;

namespace DevExpress.XtraSpreadsheet
{
    // A plain control that draws its active worksheet (headings, gridlines, each cell's text with its fill,
    // font colour and bold) and scrolls it by rows and columns; several worksheets get tabs along the bottom.
    // A click selects a cell; a double click or a typed character edits it in a text box (Enter or leaving
    // keeps the text, as a number or date where it parses, Escape drops it). A right click raises
    // PopupMenuShowing and shows the menu's items.
    public class SpreadsheetControl : Control
    {
        const int RowHeadingWidth = 40, ColumnHeadingHeight = 20, TabHeight = 22;
        readonly HScrollBar hScroll = new HScrollBar { Visible = false };
        readonly VScrollBar vScroll = new VScrollBar { Visible = false };
        readonly CellEditor editor = new CellEditor { Visible = false };
        Cell editCell;
        public SpreadsheetControl()
        {
            ((Workbook)Document).SelectionChanged += (s, e) => { SelectionChanged?.Invoke(this, e); Invalidate(); };
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            hScroll.ValueChanged += (s, e) => Invalidate();
            vScroll.ValueChanged += (s, e) => Invalidate();
            // Enter keeps the text but leaves the same cell active, whereas DevExpress by default
            // moves the selection to the next cell.
            editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape) { e.SuppressKeyPress = true; EndEdit(e.KeyCode == Keys.Enter); Focus(); } };
            editor.Leave += (s, e) => EndEdit(true);
            Controls.AddRange(new Control[] { hScroll, vScroll, editor });
        }
        public IWorkbook Document { get; } = new Workbook();
        public bool ReadOnly { get; set; }
        public Worksheet ActiveWorksheet => Document.Worksheets.ActiveWorksheet;
        public Cell ActiveCell => ActiveWorksheet.SelectedCell[0, 0];
        public SpreadsheetControlOptions Options { get; } = new SpreadsheetControlOptions();
        public SpreadsheetView ActiveView { get; } = new SpreadsheetView();
        public IDXMenuManager MenuManager { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event CellBeginEditEventHandler CellBeginEdit;
        public event CellValueChangedEventHandler CellValueChanged;
        public event System.EventHandler SelectionChanged;
        /// <summary>
        /// BeginUpdate does nothing here and only EndUpdate repaints, whereas DevExpress holds off
        /// redrawing between the two calls.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() => Invalidate();
        public void LoadDocument(string fileName)
        {
            ((Workbook)Document).CsvEncoding = Options.Import.Csv.Encoding ?? Encoding.UTF8;
            Document.LoadDocument(fileName);
            Invalidate();
        }
        public void SaveDocument(string fileName) => Document.SaveDocument(fileName);
        public void SaveDocumentAs(IWin32Window owner)
        {
            using (var d = new SaveFileDialog { Filter = "Excel Workbook (*.xlsx)|*.xlsx" })
                if (d.ShowDialog(owner) == DialogResult.OK) SaveDocument(d.FileName);
        }
        /// <summary>
        /// This does nothing in the stub, whereas DevExpress opens a print preview of the workbook.
        /// </summary>
        public void ShowRibbonPrintPreview() { }

        // The cells' area: the client area less the scroll bars and the tabs.
        Rectangle CellArea => new Rectangle(0, 0, ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0),
            ClientSize.Height - (hScroll.Visible ? hScroll.Height : 0) - (Document.Worksheets.Count > 1 ? TabHeight : 0));
        bool RowHeadings => Options.View.ShowRowHeaders && ActiveWorksheet.ActiveView.ShowHeadings;
        bool ColumnHeadings => Options.View.ShowColumnHeaders && ActiveWorksheet.ActiveView.ShowHeadings;
        int Extent(bool row, int index)
        {
            if (row) { var r = ActiveWorksheet.X.Row(index + 1); return r.IsHidden ? 0 : (int)Math.Round(r.Height * 4 / 3); }
            var c = ActiveWorksheet.X.Column(index + 1); return c.IsHidden ? 0 : (int)Math.Round(c.Width * 7);
        }
        // The rows (or columns) shown from the first scrolled-to one: index, position and size in pixels.
        List<(int index, int pos, int size)> Spans(bool rows)
        {
            var list = new List<(int, int, int)>();
            int pos = rows ? (ColumnHeadings ? ColumnHeadingHeight : 0) : (RowHeadings ? RowHeadingWidth : 0), end = rows ? CellArea.Bottom : CellArea.Right;
            for (int i = rows ? vScroll.Value : hScroll.Value; pos < end && i < (rows ? 1048576 : 16384); i++) { int size = Extent(rows, i); list.Add((i, pos, size)); pos += size; }
            return list;
        }
        // Shows a scroll bar where the used range (and the row or column after it) is larger than the cells' area.
        void ArrangeScrollBars()
        {
            int lastRow = ActiveWorksheet.Rows.LastUsedIndex + 1, lastColumn = ActiveWorksheet.Columns.LastUsedIndex + 1, tabs = Document.Worksheets.Count > 1 ? TabHeight : 0;
            Func<bool, int, int, bool> fits = (rows, last, room) => { int sum = 0; for (int i = 0; i <= last && sum <= room; i++) sum += Extent(rows, i); return sum <= room; };
            bool v = !fits(true, lastRow, ClientSize.Height - tabs - (ColumnHeadings ? ColumnHeadingHeight : 0));
            bool h = !fits(false, lastColumn, ClientSize.Width - (v ? vScroll.Width : 0) - (RowHeadings ? RowHeadingWidth : 0));
            v = !fits(true, lastRow, ClientSize.Height - tabs - (h ? hScroll.Height : 0) - (ColumnHeadings ? ColumnHeadingHeight : 0));
            vScroll.SetBounds(ClientSize.Width - vScroll.Width, 0, vScroll.Width, ClientSize.Height - tabs - (h ? hScroll.Height : 0));
            hScroll.SetBounds(0, ClientSize.Height - tabs - hScroll.Height, ClientSize.Width - (v ? vScroll.Width : 0), hScroll.Height);
            vScroll.LargeChange = Math.Max(1, vScroll.Height / 20); vScroll.Maximum = lastRow + vScroll.LargeChange - 1;
            hScroll.LargeChange = Math.Max(1, hScroll.Width / 64); hScroll.Maximum = lastColumn + hScroll.LargeChange - 1;
            if (!v) vScroll.Value = 0;
            if (!h) hScroll.Value = 0;
            vScroll.Visible = v; hScroll.Visible = h;
        }
        List<(Worksheet sheet, Rectangle bounds)> Tabs(Graphics g)
        {
            var list = new List<(Worksheet, Rectangle)>();
            if (Document.Worksheets.Count < 2) return list;
            int x = 4;
            foreach (var sheet in Document.Worksheets)
            {
                int w = TextRenderer.MeasureText(g, sheet.Name, Font).Width + 16;
                list.Add((sheet, new Rectangle(x, ClientSize.Height - TabHeight, w, TabHeight - 2))); x += w;
            }
            return list;
        }
        Rectangle CellBounds(Cell cell)
        {
            var r = Spans(true).FirstOrDefault(s => s.index == cell.RowIndex); var c = Spans(false).FirstOrDefault(s => s.index == cell.ColumnIndex);
            return r.size == 0 || c.size == 0 ? Rectangle.Empty : new Rectangle(c.pos, r.pos, c.size, r.size);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics; var sheet = ActiveWorksheet;
            ArrangeScrollBars();
            var area = CellArea; var rows = Spans(true); var columns = Spans(false);
            g.SetClip(area);
            if (sheet.ActiveView.ShowGridlines)
                using (var pen = new Pen(Color.FromArgb(218, 220, 221)))
                {
                    foreach (var r in rows) g.DrawLine(pen, area.Left, r.pos + r.size - 1, area.Right, r.pos + r.size - 1);
                    foreach (var c in columns) g.DrawLine(pen, c.pos + c.size - 1, area.Top, c.pos + c.size - 1, area.Bottom);
                }
            if (rows.Count > 0 && columns.Count > 0)
                using (var bold = new Font(Font, FontStyle.Bold))
                    foreach (var x in sheet.X.Range(rows[0].index + 1, columns[0].index + 1, rows.Last().index + 1, columns.Last().index + 1).CellsUsed(true))
                    {
                        var r = rows[x.Address.RowNumber - 1 - rows[0].index]; var c = columns[x.Address.ColumnNumber - 1 - columns[0].index];
                        if (r.size == 0 || c.size == 0) continue;
                        var cell = sheet.Cells[r.index, c.index]; var bounds = new Rectangle(c.pos, r.pos, c.size - 1, r.size - 1);
                        var fill = cell.FillColor; var font = cell.Font; var color = font.Color;
                        if (!fill.IsEmpty) using (var brush = new SolidBrush(fill)) g.FillRectangle(brush, bounds);
                        TextRenderer.DrawText(g, cell.DisplayText, font.Bold ? bold : Font, bounds, color.IsEmpty ? ForeColor : color, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
                    }
            var selected = CellBounds(ActiveCell);
            if (!selected.IsEmpty) using (var pen = new Pen(Color.FromArgb(33, 115, 70), 2)) g.DrawRectangle(pen, selected.X, selected.Y, selected.Width - 1, selected.Height - 1);
            g.ResetClip();
            var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
            if (ColumnHeadings)
                foreach (var c in columns.Where(s => s.size > 0))
                {
                    var bounds = new Rectangle(c.pos, 0, c.size, ColumnHeadingHeight);
                    g.FillRectangle(SystemBrushes.Control, bounds); g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(g, XLHelper.GetColumnLetterFromNumber(c.index + 1), Font, bounds, SystemColors.ControlText, flags);
                }
            if (RowHeadings)
                foreach (var r in rows.Where(s => s.size > 0))
                {
                    var bounds = new Rectangle(0, r.pos, RowHeadingWidth, r.size);
                    g.FillRectangle(SystemBrushes.Control, bounds); g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(g, (r.index + 1).ToString(), Font, bounds, SystemColors.ControlText, flags);
                }
            if (RowHeadings && ColumnHeadings) g.FillRectangle(SystemBrushes.Control, 0, 0, RowHeadingWidth, ColumnHeadingHeight);
            foreach (var tab in Tabs(g))
            {
                g.FillRectangle(tab.sheet == sheet ? Brushes.White : SystemBrushes.Control, tab.bounds);
                g.DrawRectangle(SystemPens.ControlDark, tab.bounds);
                using (var bold = new Font(Font, FontStyle.Bold))
                    TextRenderer.DrawText(g, tab.sheet.Name, tab.sheet == sheet ? bold : Font, tab.bounds, SystemColors.ControlText, flags);
            }
        }
        // The cell under a point of the cells' area, or null.
        Cell CellAt(Point p)
        {
            if (!CellArea.Contains(p)) return null;
            var r = Spans(true).FirstOrDefault(s => p.Y >= s.pos && p.Y < s.pos + s.size); var c = Spans(false).FirstOrDefault(s => p.X >= s.pos && p.X < s.pos + s.size);
            return r.size == 0 || c.size == 0 ? null : ActiveWorksheet.Cells[r.index, c.index];
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left) return;
            Worksheet tab; using (var g = CreateGraphics()) tab = Tabs(g).FirstOrDefault(t => t.bounds.Contains(e.Location)).sheet;
            if (tab != null) { Document.Worksheets.ActiveWorksheet = tab; vScroll.Value = hScroll.Value = 0; Invalidate(); return; }
            var cell = CellAt(e.Location);
            // A click selects one cell only, and dragging does not extend the selection, unlike
            // DevExpress, which selects a range of cells.
            if (cell != null) ActiveWorksheet.SelectedCell = cell;
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var cell = CellAt(e.Location);
            if (cell != null) BeginEdit(cell, cell.DisplayText);
        }
        /// <summary>
        /// Only printable characters are handled here, so arrow keys, Delete and F2 do nothing,
        /// unlike DevExpress, which moves the selection, clears the cell or starts editing it.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar)) BeginEdit(ActiveCell, e.KeyChar.ToString());
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (vScroll.Visible) vScroll.Value = Math.Max(0, Math.Min(vScroll.Maximum - vScroll.LargeChange + 1, vScroll.Value - e.Delta / 40));
        }
        void BeginEdit(Cell cell, string text)
        {
            if (ReadOnly || editCell != null) return;
            var args = new SpreadsheetCellCancelEventArgs(cell);
            CellBeginEdit?.Invoke(this, args);
            if (args.Cancel) return;
            editCell = cell;
            editor.Bounds = CellBounds(cell); editor.Font = Font; editor.Text = text; editor.Visible = true;
            editor.Focus(); editor.SelectionStart = text.Length;
        }
        void EndEdit(bool keep)
        {
            var cell = editCell;
            if (cell == null) return;
            editCell = null;
            editor.Visible = false;
            if (keep)
            {
                var old = cell.Value;
                // Only numbers and dates are parsed, so text typed as =A1+1 is stored as text,
                // whereas DevExpress treats text starting with an equals sign as a formula and
                // evaluates it.
                cell.Value = editor.Text.Length == 0 ? CellValue.Empty : double.TryParse(editor.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out double d) ? d
                    : DateTime.TryParse(editor.Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime t) ? t : (CellValue)editor.Text;
                CellValueChanged?.Invoke(this, new SpreadsheetCellEventArgs(cell, old));
            }
            Invalidate();
        }
        // Enter and Escape reach the box's KeyDown rather than the form's buttons.
        class CellEditor : TextBox { protected override bool IsInputKey(Keys keyData) => keyData == Keys.Enter || keyData == Keys.Escape || base.IsInputKey(keyData); }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            var args = new PopupMenuShowingEventArgs(new SpreadsheetPopupMenu());
            PopupMenuShowing?.Invoke(this, args);
            if (args.Menu == null) return;
            var strip = new ContextMenuStrip();
            foreach (DXMenuItem item in args.Menu.Items)
            {
                if (!item.Visible) continue;
                if (item.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                var mi = new ToolStripMenuItem(item.Caption) { Enabled = item.Enabled };
                mi.Click += (s, a) => item.OnClick();
                strip.Items.Add(mi);
            }
            if (strip.Items.Count > 0) strip.Show(this, e.Location);
        }
    }
}
