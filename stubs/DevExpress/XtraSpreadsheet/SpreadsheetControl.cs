// Stand-in for DevExpress SpreadsheetControl: only the members this code calls.
using System.Text;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraSpreadsheet.Menu;

namespace DevExpress.XtraSpreadsheet
{
    // A plain control that holds its workbook (cells are not drawn or edited here); a right click
    // raises PopupMenuShowing and shows the menu's items.
    public class SpreadsheetControl : Control
    {
        public SpreadsheetControl() { ((Workbook)Document).SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, e); }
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
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void LoadDocument(string fileName)
        {
            ((Workbook)Document).CsvEncoding = Options.Import.Csv.Encoding ?? Encoding.UTF8;
            Document.LoadDocument(fileName);
        }
        public void SaveDocument(string fileName) => Document.SaveDocument(fileName);
        public void SaveDocumentAs(IWin32Window owner)
        {
            using (var d = new SaveFileDialog { Filter = "Excel Workbook (*.xlsx)|*.xlsx" })
                if (d.ShowDialog(owner) == DialogResult.OK) SaveDocument(d.FileName);
        }
        public void ShowRibbonPrintPreview() { }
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
