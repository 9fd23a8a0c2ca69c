// Stand-in for DevExpress GridView: only the members this code calls.
// Rows, filter, sort and groups come from ColumnView; this adds the grid's options, summaries,
// hit tests against the on-screen table and the grid events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        GridViewInfo viewInfo;
        public GridView() { }
        public GridView(GridControl ownerGrid) : base(ownerGrid) { }

        public GridOptionsView OptionsView => optionsView ?? (optionsView = new GridOptionsView(this));
        GridOptionsView optionsView;
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsClipboard OptionsClipboard { get; } = new GridOptionsClipboard();
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewAppearances AppearancePrint { get; } = new GridViewAppearances();
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        protected override bool MultiSelectEnabled => OptionsSelection.MultiSelect;

        public string ChildGridLevelName { get; set; } = "";
        public string GroupPanelText { get => groupPanelText; set { groupPanelText = value; if (Display != null) GridControl.SyncPanels(); } }
        string groupPanelText = "";
        public string GroupFormat { get; set; } = "{0}: [#image]{1} {2}";
        public int RowHeight { get; set; } = -1;
        public int GroupRowHeight { get; set; } = -1;
        public int ColumnPanelRowHeight { get => columnPanelRowHeight; set { columnPanelRowHeight = value; if (Display != null) GridControl.SyncPanels(); } }
        int columnPanelRowHeight = -1;
        public int FooterPanelHeight { get; set; } = -1;
        public int IndicatorWidth { get; set; } = -1;
        public int LevelIndent { get; set; } = -1;
        public ScrollVisibility HorzScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public ScrollStyleFlags ScrollStyle { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public object Images { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public Customization.CustomizationForm CustomizationForm { get; protected set; }
        public int TopRowIndex { get; set; }
        public string VertScrollTipFieldName { get; set; } = "";
        public bool IsEditing => editor != null;
        public Control ActiveEditor => editor;
        public override bool IsDefaultState => editor == null;

        // ---- the on-screen layout ----
        internal DataGridView Display => GridControl?.MainView == this ? GridControl.Display : null;
        internal int EffectiveRowHeight => RowHeight > 0 ? RowHeight : Display?.RowTemplate.Height ?? 22;
        internal int TopVisibleIndex => Display != null && Display.IsHandleCreated && Display.FirstDisplayedScrollingRowIndex >= 0 ? Display.FirstDisplayedScrollingRowIndex : 0;
        public override BaseViewInfo GetViewInfo() => viewInfo ?? (viewInfo = (GridControl?.AvailableViews[ViewName]?.CreateViewInfo(this) as GridViewInfo) ?? new GridViewInfo(this));
        public RowVisibleState IsRowVisible(int rowHandle)
        {
            int vi = GetVisibleIndex(rowHandle) - TopVisibleIndex;
            var info = (GridViewInfo)GetViewInfo();
            if (vi < 0 || GridControl == null) return RowVisibleState.Hidden;
            int top = info.RowsTop + vi * EffectiveRowHeight, height = GridControl.ClientSize.Height;
            return top + EffectiveRowHeight <= height ? RowVisibleState.Visible : top < height ? RowVisibleState.Partially : RowVisibleState.Hidden;
        }
        public new GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo { HitPoint = pt, View = this };
            if (GridControl == null || Display == null) return hi;
            var ht = GridControl.HitTest(pt);
            var cols = VisibleColumns;
            if (ht.ColumnIndex >= 0 && ht.ColumnIndex < cols.Count) hi.Column = cols[ht.ColumnIndex];
            switch (ht.Type)
            {
                case DataGridViewHitTestType.Cell: hi.RowHandle = GetVisibleRowHandle(ht.RowIndex); hi.HitTest = IsGroupRow(hi.RowHandle) ? GridHitTest.Row : GridHitTest.RowCell; break;
                case DataGridViewHitTestType.RowHeader: hi.RowHandle = GetVisibleRowHandle(ht.RowIndex); hi.HitTest = GridHitTest.RowIndicator; break;
                case DataGridViewHitTestType.ColumnHeader: hi.HitTest = GridHitTest.Column; break;
                default: hi.HitTest = RowCount == 0 ? GridHitTest.EmptyRow : GridHitTest.None; break;
            }
            return hi;
        }
        public new GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        protected override BaseHitInfo CalcHitInfoCore(Point pt) => CalcHitInfo(pt);

        // ---- groups and summaries ----
        public object GetGroupSummaryValue(int rowHandle, GridGroupSummaryItem item)
        {
            var col = Columns.ColumnByFieldName(item.FieldName);
            return Summarize(item.SummaryType, col == null ? Enumerable.Empty<object>() : GroupValues(rowHandle, col), GetChildRowDataCount(rowHandle));
        }
        static object Summarize(SummaryItemType type, IEnumerable<object> cells, int count)
        {
            var values = cells.Where(v => v != null).ToList();
            switch (type)
            {
                case SummaryItemType.Count: return count;
                case SummaryItemType.Sum: return values.Count == 0 ? (object)0m : values.Sum(v => Convert.ToDecimal(v));
                case SummaryItemType.Average: return values.Count == 0 ? null : (object)values.Average(v => Convert.ToDecimal(v));
                case SummaryItemType.Min: return values.Count == 0 ? null : values.Aggregate((a, b) => CriteriaEvaluator.Compare(a, b) <= 0 ? a : b);
                case SummaryItemType.Max: return values.Count == 0 ? null : values.Aggregate((a, b) => CriteriaEvaluator.Compare(a, b) >= 0 ? a : b);
            }
            return null;
        }
        int GetChildRowDataCount(int rowHandle) => Group(rowHandle)?.DataRows.Count ?? 0;
        public string GetGroupSummaryText(int rowHandle) => string.Join(", ", GroupSummary.OfType<GridGroupSummaryItem>().Select(i => i.GetDisplayText(GetGroupSummaryValue(rowHandle, i), false)));
        /// <summary>
        /// Group rows never expand or collapse here: these four methods have empty bodies, unlike
        /// DevExpress, where they change a group row's expanded state.
        /// </summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ExpandGroupRow(int rowHandle) { }
        public void CollapseGroupRow(int rowHandle) { }
        /// <summary>
        /// Always true in this stub, whereas DevExpress returns the group row's actual expanded
        /// state; SetRowExpanded below is empty.
        /// </summary>
        public bool GetRowExpanded(int rowHandle) => true;
        public void SetRowExpanded(int rowHandle, bool expanded) { }

        // ---- master-detail: the relations of a row's DataRow, with no detail clones ----
        public int GetRelationCount(int rowHandle) => GetDataRow(rowHandle)?.Table.ChildRelations.Count ?? 0;
        public string GetRelationName(int rowHandle, int relationIndex) { var r = GetDataRow(rowHandle); return r != null && relationIndex < r.Table.ChildRelations.Count ? r.Table.ChildRelations[relationIndex].RelationName : ""; }
        public int GetRelationIndex(int rowHandle, string relationName) => GetDataRow(rowHandle)?.Table.ChildRelations.IndexOf(relationName) ?? -1;
        /// <summary>
        /// DevExpress returns the expanded detail view and the real expanded state; here these
        /// always give null and false, and the master-row expand and collapse methods below do
        /// nothing.
        /// </summary>
        public BaseView GetDetailView(int rowHandle, int relationIndex) => null;
        public BaseView GetVisibleDetailView(int rowHandle) => null;
        public bool GetMasterRowExpanded(int rowHandle) => false;
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { }
        public void SetMasterRowExpanded(int rowHandle, int relationIndex, bool expanded) { }
        public void ExpandMasterRow(int rowHandle) { }
        public void ExpandMasterRow(int rowHandle, int relationIndex) { }
        public void CollapseMasterRow(int rowHandle) { }
        public void CollapseAllDetails() { }

        public GridColumn GetVisibleColumn(int visibleIndex) { var c = VisibleColumns; return visibleIndex >= 0 && visibleIndex < c.Count ? c[visibleIndex] : null; }
        /// <summary>
        /// The delta is ignored: the given column comes back unchanged, or the first visible one
        /// when it is null, whereas DevExpress searches for the nearest focusable column in the
        /// delta's direction.
        /// </summary>
        public GridColumn GetNearestCanFocusedColumn(GridColumn column, int delta) => column ?? GetVisibleColumn(0);
        public void RefreshVisibleColumnsList() => LayoutChanged();
        protected virtual void OnColumnPopulate(GridColumn column, int visibleIndex) { }
        protected virtual void OnPopulateColumns() { }
        public GridCell[] GetSelectedCells()
        {
            // In CellSelect mode each selected data row gives only its focused-column cell,
            // whereas DevExpress returns the cells actually selected.
            var cols = OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect && FocusedColumn != null ? new GridColumnReadOnlyCollection(new[] { FocusedColumn }) : VisibleColumns;
            return GetSelectedRows().Where(IsDataRow).SelectMany(h => cols.Select(c => new GridCell(h, c))).ToArray();
        }
        /// <summary>
        /// Copies only the display texts of the selected data rows, tab- and line-separated, and
        /// reads no OptionsClipboard setting, whereas DevExpress follows those options, such as
        /// copying column headers.
        /// </summary>
        public void CopyToClipboard()
        {
            var cols = VisibleColumns;
            var rows = GetSelectedRows().Where(IsDataRow).Select(h => string.Join("\t", cols.Select(c => GetRowCellDisplayText(h, c))));
            string text = string.Join("\r\n", rows);
            if (text.Length > 0) Clipboard.SetText(text);
        }
        // The context menu: a column menu over a header, a row menu elsewhere, filled by PopupMenuShowing.
        internal void ShowGridMenu(Point pt)
        {
            GridHitInfo hi = CalcHitInfo(pt);
            GridViewMenu menu = hi.InColumn ? new GridViewColumnMenu(this) { Column = hi.Column } : new GridViewMenu(this);
            var args = new PopupMenuShowingEventArgs(hi.InColumn ? GridMenuType.Column : GridMenuType.Row, menu, hi);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Allow && menu.Items.Count > 0) menu.CreateStrip().Show(GridControl, pt);
        }
        // The on-screen table's data cells: the enabled format conditions its row meets (those of its column, of no column
        // or applied to the row) and then RowCellStyle set a cell's colours and font, CustomDrawCell may paint it.
        internal void FormatCell(DataGridViewCellFormattingEventArgs e)
        {
            int h = GetVisibleRowHandle(e.RowIndex); var col = GetVisibleColumn(e.ColumnIndex);
            if (col == null || !IsDataRow(h)) return;
            var a = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
            foreach (var c in FormatConditions.Where(c => c.Enabled && (c.ApplyToRow || c.Column == null || c.Column == col)))
                if (c.Fits(GetRowCellValue(h, c.Column ?? col), n => GetRowCellValue(h, n))) a.Combine(c.Appearance);
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(h, col, GridRowCellState.Default, a, GetRowCellValue(h, col)));
            if (!a.BackColor.IsEmpty) e.CellStyle.BackColor = a.BackColor;
            if (!a.ForeColor.IsEmpty) e.CellStyle.ForeColor = a.ForeColor;
            e.CellStyle.Font = a.Font;
        }
        internal void PaintCell(DataGridViewCellPaintingEventArgs e)
        {
            int h = GetVisibleRowHandle(e.RowIndex); var col = GetVisibleColumn(e.ColumnIndex);
            if (CustomDrawCell == null || col == null || !IsDataRow(h)) return;
            var a = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
            var args = new RowCellCustomDrawEventArgs(new GraphicsCache(e.Graphics), h, col, GetRowCellValue(h, col), Convert.ToString(e.FormattedValue), e.CellBounds, a);
            CustomDrawCell(this, args);
            e.Handled = args.Handled;
        }
        // The footer: each visible column's summary over the view's data rows, in its display format, below the column.
        internal void PaintFooter(Graphics g)
        {
            var cols = VisibleColumns; var d = Display;
            for (int i = 0; d != null && i < cols.Count && i < d.ColumnCount; i++)
            {
                var item = cols[i].SummaryItem; var r = d.GetColumnDisplayRectangle(i, false);
                if (item.SummaryType == SummaryItemType.None || r.Width == 0) continue;
                item.SummaryValue = Summarize(item.SummaryType, Enumerable.Range(0, DataRowCount).Select(h => GetRowCellValue(h, cols[i])).Where(v => !(v is DBNull)), DataRowCount);
                TextRenderer.DrawText(g, item.GetDisplayText(item.SummaryValue, true), d.Font, new Rectangle(r.X + 2, 0, r.Width - 4, GridControl.Footer.Height),
                    SystemColors.ControlText, (item.SummaryValue is string ? TextFormatFlags.Left : TextFormatFlags.Right) | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
        /// <summary>
        /// These repaint nothing here, unlike DevExpress, which marks the header or cell for
        /// redrawing.
        /// </summary>
        public void InvalidateColumnHeader(GridColumn column) { }
        public void InvalidateRowCell(int rowHandle, GridColumn column) { }
        protected virtual Customization.CustomizationForm CreateCustomizationForm() => new Customization.CustomizationForm(this);
        public void ShowCustomization() { if (CustomizationForm == null || CustomizationForm.IsDisposed) CustomizationForm = CreateCustomizationForm(); CustomizationForm.Show(); }
        public void HideCustomization() => CustomizationForm?.Hide();
        /// <summary>
        /// ShowFilterEditor and BestFitColumns do nothing in this stub, whereas DevExpress opens
        /// the filter editor dialog and sizes columns to their content.
        /// </summary>
        public void ShowFilterEditor(GridColumn column) { }
        public void BestFitColumns() { }
        /// <summary>
        /// Column errors are neither stored nor shown here; DevExpress shows the error text with an
        /// icon in the focused row's cell.
        /// </summary>
        public void ClearColumnErrors() { }
        public void SetColumnError(GridColumn column, string errorText) { }
        protected virtual void OnFilterEditorCreated(FilterControlEventArgs e) => FilterEditorCreated?.Invoke(this, e);

        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell, CustomDrawRowIndicator, CustomDrawFooterCell;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event RowHeightEventHandler CalcRowHeight;
        public event GroupLevelStyleEventHandler GroupLevelStyle;
        public event MasterRowCanExpandEventHandler MasterRowExpanding, MasterRowCollapsing;
        public event CustomMasterRowEventHandler MasterRowExpanded, MasterRowCollapsed;
        public event FilterControlEventHandler FilterEditorCreated;
        public event EventHandler TopRowChanged, ColumnWidthChanged, ColumnPositionChanged, EndSorting, EndGrouping;
        public event EventHandler Layout, RowCountChanged;
        internal void RaiseLayout() => Layout?.Invoke(this, EventArgs.Empty);
        /// <summary>The rows are read again from the data source; as they may have changed, the Layout listeners are told.</summary>
        public override void RefreshData() { base.RefreshData(); RaiseLayout(); }
        public event RowEventHandler GroupRowExpanded, GroupRowCollapsed;
    }
}
