// Stand-in for DevExpress GridControl: only the members this code calls.
// Shows its main view's rows in a docked DataGridView (virtual mode, display texts from the view), below a plain group
// panel with the view's hint text while its ShowGroupPanel is on (no grouping by drag). Mouse points are the control's.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;
        internal readonly DataGridView Display = new DataGridView
        {
            Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersWidth = 24,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoGenerateColumns = false, BorderStyle = BorderStyle.None, ReadOnly = true
        };
        internal readonly Label GroupPanel = new Label
        {
            Dock = DockStyle.Top, Height = 2 * Control.DefaultFont.Height + 8, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0),
            BackColor = SystemColors.ControlDark, ForeColor = SystemColors.ControlLightLight, Visible = false
        };
        // The footer: each visible column's summary below its column (the main view's ShowFooter).
        internal readonly Panel Footer = new Panel { Dock = DockStyle.Bottom, Height = Control.DefaultFont.Height + 8, BackColor = SystemColors.ControlLight, Visible = false };
        object dataSource; string dataMember = ""; BaseView mainView; InfoCollection availableViews; bool syncing;

        public GridControl()
        {
            Controls.Add(Display);
            Controls.Add(GroupPanel);
            Controls.Add(Footer);
            Footer.Paint += (s, e) => (mainView as GridView)?.PaintFooter(e.Graphics);
            Display.Scroll += (s, e) => Footer.Invalidate();
            Display.ColumnWidthChanged += (s, e) => Footer.Invalidate();
            Display.CellValueNeeded += (s, e) => { if (mainView is ColumnView v) e.Value = v.DisplayCellText(e.RowIndex, e.ColumnIndex); };
            Display.CellFormatting += (s, e) => (mainView as GridView)?.FormatCell(e);
            Display.CellPainting += (s, e) => (mainView as GridView)?.PaintCell(e);
            Display.CurrentCellChanged += (s, e) => { if (!syncing && mainView is ColumnView v && Display.CurrentCell != null) v.FocusedRowHandle = v.GetVisibleRowHandle(Display.CurrentCell.RowIndex); };
            // A click focuses the table even where Mono moves no focus (its form holding none, as after a menu), so F2 reaches it.
            Display.MouseDown += (s, e) => { Display.Focus(); e = At(e); OnMouseDown(e); mainView?.OnMouse(0, e); };
            Display.MouseUp += (s, e) => { e = At(e); OnMouseUp(e); mainView?.OnMouse(1, e); if (e.Button == MouseButtons.Right) (mainView as GridView)?.ShowGridMenu(e.Location); };
            Display.MouseMove += (s, e) => { e = At(e); OnMouseMove(e); mainView?.OnMouse(2, e); };
            Display.Click += (s, e) => { OnClick(e); mainView?.OnClick(e, false); };
            Display.DoubleClick += (s, e) => { OnDoubleClick(e); mainView?.OnClick(e, true); };
            Display.KeyDown += (s, e) => { OnKeyDown(e); mainView?.OnKey(e, null); };
            Display.KeyPress += (s, e) => { OnKeyPress(e); mainView?.OnKey(null, e); };
            // A header click sorts the view by that column alone (Shift: added), toggling its order, and tells the view's Layout
            // listeners; the on-screen table itself sorts nothing.
            Display.ColumnHeaderMouseClick += (s, e) =>
            {
                if (e.Button != MouseButtons.Left || !(mainView is ColumnView v) || e.ColumnIndex >= v.VisibleColumns.Count) return;
                var c = v.VisibleColumns[e.ColumnIndex];
                if (c.OptionsColumn.AllowSort == DefaultBoolean.False) return;
                var order = c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
                if (ModifierKeys != Keys.Shift) foreach (var si in v.SortInfo.Where(si => si.Column != c && si.Column.GroupIndex < 0).ToList()) v.SortInfo.Remove(si);
                c.SortOrder = order;
                (v as GridView)?.RaiseLayout();
            };
            // A double click on a cell, F2 or a typed character opens the main view's editor on that cell.
            Display.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) EditCell(e.ColumnIndex, null); };
            Display.KeyDown += (s, e) => { if (e.KeyCode == Keys.F2 && !e.Handled && Display.CurrentCell != null) EditCell(Display.CurrentCell.ColumnIndex, null); };
            Display.KeyPress += (s, e) => { if (!e.Handled && !char.IsControl(e.KeyChar) && Display.CurrentCell != null) EditCell(Display.CurrentCell.ColumnIndex, e.KeyChar.ToString()); };
        }
        void EditCell(int column, string typed)
        {
            if (!(mainView is ColumnView v) || column < 0 || column >= v.VisibleColumns.Count) return;
            v.FocusedColumn = v.VisibleColumns[column];
            v.ShowEditor(typed);
        }

        [AttributeProvider(typeof(IListSource))]
        public object DataSource { get => dataSource; set { if (dataSource == value) return; dataSource = value; OnDataSourceChanged(); } }
        public string DataMember { get => dataMember; set { dataMember = value ?? ""; OnDataSourceChanged(); } }
        // A grid given a data source shows it through its default view, made then (designer code sets its own view in BeginInit).
        void OnDataSourceChanged() { if (mainView == null && dataSource != null && !IsLoading) MainView = CreateDefaultView(); else foreach (BaseView v in ViewCollection) if (v.GridControl == this) v.DataSourceChangedCore(); }

        public BaseView MainView
        {
            get { if (mainView == null) MainView = CreateDefaultView(); return mainView; }
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (value == null) return;
                if (!ViewCollection.Contains(value)) ViewCollection.Insert(0, value);
                if (value.GridControl != this) value.GridControl = this; else value.DataSourceChangedCore();
                RefreshDisplay();
            }
        }
        public BaseView DefaultView => MainView;
        public BaseView FocusedView { get => focusedView ?? MainView; set => focusedView = value; }
        BaseView focusedView;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public ViewRepositoryCollection Views => ViewCollection;
        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ToolTipController ToolTipController { get; set; }
        public bool UseEmbeddedNavigator { get; set; }
        public ControlNavigator EmbeddedNavigator => embeddedNavigator ?? (embeddedNavigator = new ControlNavigator());
        // The embedded navigator lives outside the control tree, so it goes with the grid.
        protected override void Dispose(bool disposing) { if (disposing) embeddedNavigator?.Dispose(); base.Dispose(disposing); }
        ControlNavigator embeddedNavigator;
        public bool ShowOnlyPredefinedDetails { get; set; }
        public bool IsLoading { get; private set; }

        public InfoCollection AvailableViews { get { if (availableViews == null) { availableViews = new InfoCollection(); RegisterAvailableViewsCore(availableViews); } return availableViews; } }
        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
        }
        protected virtual BaseView CreateDefaultView() => CreateView("GridView");
        public BaseView CreateView(string viewName) => AvailableViews[viewName]?.CreateView(this);

        public void BeginInit() => IsLoading = true;
        public void EndInit() { IsLoading = false; if (mainView == null && dataSource != null) MainView = CreateDefaultView(); RefreshDisplay(); }
        public void BeginUpdate() { }
        public void EndUpdate() => RefreshDisplay();
        public void ForceInitialize() { var v = MainView; RefreshDisplay(); }
        public void RefreshDataSource() { foreach (BaseView v in ViewCollection) v.RefreshData(); }
        public BaseView GetViewAt(Point pt) => MainView;
        public bool IsFocusedView(BaseView view) => FocusedView == view;

        public void ExportToXlsx(string filePath) => (MainView as ColumnView)?.ExportToXlsx(filePath);
        public void ExportToXlsx(string filePath, XtraPrinting.XlsxExportOptions options) => (MainView as ColumnView)?.ExportToXlsx(filePath, options);
        public void ExportToXls(string filePath) => (MainView as ColumnView)?.ExportToXls(filePath);
        public void ExportToPdf(string filePath) => (MainView as ColumnView)?.ExportToPdf(filePath);
        public void ExportToCsv(string filePath) => (MainView as ColumnView)?.ExportToCsv(filePath);
        public void ExportToText(string filePath) => (MainView as ColumnView)?.ExportToText(filePath);
        public void ExportToHtml(string filePath) => (MainView as ColumnView)?.ExportToHtml(filePath);

        // Rows that came while the grid had no handle are shown when it gets one.
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); RefreshDisplay(); }
        // Re-reads the main view's visible columns and rows into the on-screen table.
        internal void RefreshDisplay()
        {
            if (syncing || IsLoading || !(mainView is ColumnView v)) return;
            SyncPanels();
            syncing = true;
            try
            {
                var cols = v.VisibleColumns;
                int col = Display.CurrentCell?.ColumnIndex ?? 0; // kept, so a posted editor leaves the table on its cell
                Display.RowCount = 0;
                if (Display.ColumnCount != cols.Count) Display.ColumnCount = cols.Count;
                for (int i = 0; i < cols.Count; i++)
                {
                    Display.Columns[i].HeaderText = cols[i].GetTextCaption(); Display.Columns[i].Width = Math.Max(5, cols[i].Width);
                    Display.Columns[i].SortMode = DataGridViewColumnSortMode.Programmatic; Display.Columns[i].HeaderCell.SortGlyphDirection = (SortOrder)cols[i].SortOrder;
                }
                SyncWidths(v as GridView);
                Display.RowCount = cols.Count == 0 ? 0 : v.RowCount;
                int idx = v.GetVisibleIndex(v.FocusedRowHandle);
                if (idx >= 0 && idx < Display.RowCount && Display.ColumnCount > 0) Display.CurrentCell = Display.Rows[idx].Cells[Math.Min(col, Display.ColumnCount - 1)];
                Display.Invalidate();
            }
            finally { syncing = false; }
        }
        internal void SyncFocus(ColumnView v)
        {
            if (syncing || v != mainView) return;
            int idx = v.GetVisibleIndex(v.FocusedRowHandle);
            if (idx < 0 || idx >= Display.RowCount || Display.ColumnCount == 0) return;
            syncing = true;
            try { Display.CurrentCell = Display.Rows[idx].Cells[Math.Max(0, Display.CurrentCell?.ColumnIndex ?? 0)]; } catch (InvalidOperationException) { } finally { syncing = false; }
        }
        // The group panel and the column header as the main view sets them: shown with its hint text, ColumnPanelRowHeight high.
        internal void SyncPanels()
        {
            if (!(mainView is GridView g)) return;
            GroupPanel.Text = !string.IsNullOrEmpty(g.GroupPanelText) ? g.GroupPanelText : "Drag a column header here to group by that column";
            GroupPanel.Visible = g.OptionsView.ShowGroupPanel;
            if (g.ColumnPanelRowHeight > 0) Display.ColumnHeadersHeight = g.ColumnPanelRowHeight;
            Footer.Visible = g.OptionsView.ShowFooter; Footer.Invalidate();
        }
        // ColumnAutoWidth: the visible columns fill the table's width in proportion to their widths (Mono fills on layout).
        void SyncWidths(GridView g)
        {
            if (g == null) return;
            var cols = g.VisibleColumns;
            for (int i = 0; i < Display.ColumnCount; i++) Display.Columns[i].FillWeight = Math.Max(1, cols[i].Width);
            Display.AutoSizeColumnsMode = g.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            Display.PerformLayout();
        }
        MouseEventArgs At(MouseEventArgs e) => new MouseEventArgs(e.Button, e.Clicks, e.X + Display.Left, e.Y + Display.Top, e.Delta);
        internal DataGridView.HitTestInfo HitTest(Point pt) => Display.HitTest(pt.X - Display.Left, pt.Y - Display.Top);
    }
}
