// Stand-in for DevExpress ColumnView: only the members this code calls.
// Holds the one data path of all views: rows of the bound list (DataTable/DataView/BindingSource/IList),
// filtered by ActiveFilterString and CustomRowFilter, sorted by group and sort columns, grouped into
// group rows (handles -1, -2, ...), with unbound columns from UnboundExpression or CustomUnboundColumnData.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class ColumnView : BaseView
    {
        internal class GroupRow { public int Level, Parent; public object Value; public GridColumn Column; public List<int> Children = new List<int>(); public List<int> DataRows = new List<int>(); }

        IList list; IBindingList listEvents; PropertyDescriptorCollection props; CurrencyManager currency;
        bool dirty = true, building, needReload = true;
        List<int> dataRows = new List<int>();
        internal List<GroupRow> groups = new List<GroupRow>();
        List<int> visible = new List<int>();
        readonly HashSet<int> selected = new HashSet<int>();
        readonly Dictionary<KeyValuePair<GridColumn, object>, object> unboundValues = new Dictionary<KeyValuePair<GridColumn, object>, object>();
        int focusedHandle = GridControl.InvalidRowHandle;
        string filterString = "";
        CriteriaOperator filter;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            OptionsLayout = new OptionsLayoutGrid();
        }
        protected ColumnView(GridControl grid) : this() { SetGridControlCore(grid); }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public OptionsLayoutGrid OptionsLayout { get; }
        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        /// <summary>
        /// Each call builds a new DataController over the current properties, unlike DevExpress,
        /// where the view keeps one controller for its data.
        /// </summary>
        public DataController DataController => new DataController(props);
        public GridColumnReadOnlyCollection VisibleColumns => new GridColumnReadOnlyCollection(Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex));
        public GridColumnReadOnlyCollection GroupedColumns => new GridColumnReadOnlyCollection(Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex));
        public int GroupCount => Columns.Count(c => c.GroupIndex >= 0);
        public virtual GridColumn FocusedColumn { get; set; }

        // ---- data source and row model ----
        internal override void DataSourceChangedCore()
        {
            unboundValues.Clear(); selected.Clear();
            focusedHandle = GridControl.InvalidRowHandle;
            Invalidate(true);
            EnsureData();
            if (focusedHandle != GridControl.InvalidRowHandle) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(GridControl.InvalidRowHandle, focusedHandle));
        }
        void ResolveSource()
        {
            needReload = false;
            if (listEvents != null) listEvents.ListChanged -= OnListChanged;
            list = ResolveList(DataSource, DataMember);
            props = list == null ? null : ListBindingHelper.GetListItemProperties(list);
            listEvents = list as IBindingList;
            if (listEvents != null) listEvents.ListChanged += OnListChanged;
            if (currency != null) currency.PositionChanged -= OnPositionChanged;
            currency = (DataSource as ICurrencyManagerProvider)?.CurrencyManager;
            if (currency != null) currency.PositionChanged += OnPositionChanged;
            // Within BeginInit/EndInit (designer code) columns are populated only once the view is complete.
            if (list != null && Columns.Count == 0 && props != null && props.Count > 0) { if (IsLoading || GridControl?.IsLoading == true) needReload = true; else PopulateColumns(); }
        }
        void Invalidate(bool reload)
        {
            if (reload) needReload = true;
            dirty = true;
            if (GridControl != null && GridControl.MainView == this && updateCount == 0) GridControl.RefreshDisplay();
        }
        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                props = ListBindingHelper.GetListItemProperties(list);
            if (dirty) return;
            dirty = true;
            var g = GridControl;
            if (g != null && g.MainView == this && g.IsHandleCreated) g.BeginInvoke((Action)(() => { if (updateCount == 0) g.RefreshDisplay(); }));
        }
        // A grid over a binding source focuses its current row (the navigator moves it).
        void OnPositionChanged(object sender, EventArgs e) { int h = GetRowHandle(currency.Position); if (h != GridControl.InvalidRowHandle) FocusedRowHandle = h; }
        static IList ResolveList(object src, string member)
        {
            if (src == null) return null;
            if (src is DataSet ds) return string.IsNullOrEmpty(member) ? (ds.Tables.Count > 0 ? ds.Tables[0].DefaultView : null) : ListBindingHelper.GetList(ds, member) as IList;
            if (src is IListSource ls) src = ls.GetList();
            return src as IList ?? (src is IEnumerable e ? e.Cast<object>().ToList() : null);
        }
        void EnsureData()
        {
            if (building) return;
            if (needReload) ResolveSource();
            if (!dirty) return;
            Build();
            if (!IsValidRowHandle(focusedHandle)) focusedHandle = GetVisibleRowHandle(0);
            if (IsValidRowHandle(focusedHandle) && selected.Count == 0) selected.Add(focusedHandle);
        }
        void Build()
        {
            building = true;
            try
            {
                dataRows = new List<int>(); groups = new List<GroupRow>(); visible = new List<int>();
                if (list == null) return;
                CriteriaOperator f = ActiveFilterEnabled ? filter : null;
                for (int i = 0; i < list.Count; i++)
                {
                    bool fit = true;
                    if (f != null) { int li = i; try { fit = CriteriaEvaluator.Fit(f, n => GetNamedValue(li, n)); } catch (Exception) { fit = false; } }
                    if (CustomRowFilter != null) { var a = new RowFilterEventArgs(i, fit); CustomRowFilter(this, a); if (a.Handled) fit = a.Visible; }
                    if (fit) dataRows.Add(i);
                }
                var keys = GroupedColumns.Select(c => new KeyValuePair<GridColumn, ColumnSortOrder>(c, c.SortOrder == ColumnSortOrder.Descending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending))
                    .Concat(SortInfo.Where(s => s.Column.GroupIndex < 0).Select(s => new KeyValuePair<GridColumn, ColumnSortOrder>(s.Column, s.SortOrder))).ToList();
                if (keys.Count > 0)
                {
                    var cache = new Dictionary<long, object>();
                    object Val(int li, int k) { long key = ((long)li << 8) | (uint)k; if (!cache.TryGetValue(key, out var v)) cache[key] = v = Norm(GetListValue(li, keys[k].Key)); return v; }
                    dataRows.Sort((x, y) =>
                    {
                        for (int k = 0; k < keys.Count; k++)
                        {
                            int r;
                            if (keys[k].Key.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                            {
                                var a = new CustomColumnSortEventArgs(keys[k].Key, Val(x, k), Val(y, k), x, y, keys[k].Value);
                                CustomColumnSort(this, a);
                                r = a.Handled ? a.Result : CriteriaEvaluator.Compare(Val(x, k), Val(y, k));
                            }
                            else r = CriteriaEvaluator.Compare(Val(x, k), Val(y, k));
                            if (r != 0) return keys[k].Value == ColumnSortOrder.Descending ? -r : r;
                        }
                        return x.CompareTo(y);
                    });
                }
                var gcols = GroupedColumns;
                if (gcols.Count == 0) { for (int h = 0; h < dataRows.Count; h++) visible.Add(h); return; }
                // Every group here always stays expanded, so RowCount and the visible handles
                // always include all data rows. In DevExpress, group rows can be collapsed, and
                // they start collapsed unless automatic expansion is turned on.
                AddGroups(gcols, 0, -1, 0, dataRows.Count, visible);
            }
            finally { dirty = false; building = false; }
        }
        // Groups handles [from, to) at the given level; each group row goes before its children.
        void AddGroups(GridColumnReadOnlyCollection gcols, int level, int parent, int from, int to, List<int> into)
        {
            int i = from;
            while (i < to)
            {
                object v = Norm(GetListValue(dataRows[i], gcols[level]));
                int j = i + 1;
                while (j < to && CriteriaEvaluator.Compare(v, Norm(GetListValue(dataRows[j], gcols[level]))) == 0) j++;
                var g = new GroupRow { Level = level, Parent = parent, Value = v, Column = gcols[level] };
                groups.Add(g);
                int handle = -groups.Count;
                into.Add(handle);
                if (parent >= 0) groups[parent].Children.Add(handle);
                for (int h = i; h < j; h++) g.DataRows.Add(h);
                if (level + 1 < gcols.Count) AddGroups(gcols, level + 1, groups.Count - 1, i, j, into);
                else for (int h = i; h < j; h++) { g.Children.Add(h); into.Add(h); }
                i = j;
            }
        }
        static object Norm(object v) => v is DBNull ? null : v;

        internal object GetListValue(int listIndex, GridColumn col)
        {
            if (col == null || list == null || listIndex < 0 || listIndex >= list.Count) return null;
            var prop = col.UnboundType == UnboundColumnType.Bound ? props?.Find(col.FieldName, true) : null;
            if (prop != null) return prop.GetValue(list[listIndex]);
            var key = new KeyValuePair<GridColumn, object>(col, list[listIndex]);
            if (CustomUnboundColumnData != null)
            {
                unboundValues.TryGetValue(key, out var stored);
                var a = new CustomColumnDataEventArgs(col, listIndex, stored, true, list[listIndex]);
                CustomUnboundColumnData(this, a);
                if (a.Value != null) return a.Value;
            }
            if (!string.IsNullOrEmpty(col.UnboundExpression))
            {
                try { return CriteriaEvaluator.Eval(col.ParsedExpression, n => GetNamedValue(listIndex, n)); } catch (Exception) { return null; }
            }
            return unboundValues.TryGetValue(key, out var v) ? v : null;
        }
        object GetNamedValue(int listIndex, string name)
        {
            var col = Columns.ColumnByFieldName(name);
            if (col != null) return Norm(GetListValue(listIndex, col));
            return Norm(props?.Find(name, true)?.GetValue(list[listIndex]));
        }
        void SetListValue(int listIndex, GridColumn col, object value)
        {
            var prop = col.UnboundType == UnboundColumnType.Bound ? props?.Find(col.FieldName, true) : null;
            object item = list[listIndex];
            if (prop != null)
            {
                if (item is DataRowView drv) drv.Row[col.FieldName] = value ?? DBNull.Value;
                else prop.SetValue(item, value is DBNull ? null : value);
            }
            else
            {
                unboundValues[new KeyValuePair<GridColumn, object>(col, item)] = value;
                CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(col, listIndex, value, false, item));
            }
        }
        int ListIndex(int rowHandle) { EnsureData(); return rowHandle >= 0 && rowHandle < dataRows.Count ? dataRows[rowHandle] : -1; }
        internal GroupRow Group(int rowHandle) { EnsureData(); int i = -(rowHandle + 1); return rowHandle < 0 && i < groups.Count ? groups[i] : null; }

        // ---- rows ----
        public override int RowCount { get { EnsureData(); return visible.Count; } }
        public int DataRowCount { get { EnsureData(); return dataRows.Count; } }
        public int GetVisibleRowHandle(int rowVisibleIndex) { EnsureData(); return rowVisibleIndex >= 0 && rowVisibleIndex < visible.Count ? visible[rowVisibleIndex] : GridControl.InvalidRowHandle; }
        public int GetVisibleIndex(int rowHandle) { EnsureData(); return groups.Count == 0 ? (rowHandle >= 0 && rowHandle < dataRows.Count ? rowHandle : -1) : visible.IndexOf(rowHandle); }
        public int GetNextVisibleRow(int rowVisibleIndex) => rowVisibleIndex + 1 < RowCount ? rowVisibleIndex + 1 : GridControl.InvalidRowHandle;
        public bool IsValidRowHandle(int rowHandle) => ListIndex(rowHandle) >= 0 || Group(rowHandle) != null;
        public bool IsDataRow(int rowHandle) => ListIndex(rowHandle) >= 0;
        public bool IsGroupRow(int rowHandle) => Group(rowHandle) != null;
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        public int GetDataSourceRowIndex(int rowHandle) => ListIndex(rowHandle);
        public int GetRowHandle(int dataSourceIndex) { EnsureData(); int h = dataRows.IndexOf(dataSourceIndex); return h >= 0 ? h : GridControl.InvalidRowHandle; }
        public override object GetRow(int rowHandle) { int i = ListIndex(rowHandle); return i >= 0 ? list[i] : null; }
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            var g = Group(rowHandle);
            if (g != null) return g.Column == column ? g.Value : null;
            return GetListValue(ListIndex(rowHandle), column);
        }
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var col = Columns.ColumnByFieldName(fieldName);
            if (col != null) return GetRowCellValue(rowHandle, col);
            int i = ListIndex(rowHandle);
            return i >= 0 ? props?.Find(fieldName, true)?.GetValue(list[i]) : null;
        }
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
        public object GetFocusedValue() => FocusedColumn == null ? null : GetRowCellValue(FocusedRowHandle, FocusedColumn);
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            int i = ListIndex(rowHandle);
            if (i < 0 || column == null) return;
            SetListValue(i, column, value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            Invalidate(false);
        }
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            var col = Columns.ColumnByFieldName(fieldName);
            if (col != null) { SetRowCellValue(rowHandle, col, value); return; }
            int i = ListIndex(rowHandle);
            if (i < 0) return;
            if (list[i] is DataRowView drv) drv.Row[fieldName] = value ?? DBNull.Value; else props?.Find(fieldName, true)?.SetValue(list[i], value);
            Invalidate(false);
        }
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(FocusedRowHandle, column, value);
        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(FocusedRowHandle, fieldName, value);
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName));
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return "";
            object v = GetRowCellValue(rowHandle, column);
            string text = column.GetDisplayText(v);
            if (CustomColumnDisplayText != null)
            {
                var a = new CustomColumnDisplayTextEventArgs(column, v, text, ListIndex(rowHandle), IsGroupRow(rowHandle) ? rowHandle : 0);
                CustomColumnDisplayText(this, a);
                text = a.DisplayText;
            }
            return text ?? "";
        }
        public int LocateByValue(string fieldName, object value) => LocateByValue(0, Columns.ColumnByFieldName(fieldName), value);
        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            int n = DataRowCount;
            object want = Norm(value);
            for (int h = Math.Max(0, startRowHandle); h < n; h++)
                if (CriteriaEvaluator.Compare(Norm(GetRowCellValue(h, column)), want) == 0) return h;
            return GridControl.InvalidRowHandle;
        }

        // ---- groups ----
        public int GetChildRowCount(int rowHandle) => Group(rowHandle)?.Children.Count ?? 0;
        public int GetChildRowHandle(int rowHandle, int childIndex) { var g = Group(rowHandle); return g != null && childIndex >= 0 && childIndex < g.Children.Count ? g.Children[childIndex] : GridControl.InvalidRowHandle; }
        public int GetDataRowHandleByGroupRowHandle(int groupRowHandle) { var g = Group(groupRowHandle); return g != null && g.DataRows.Count > 0 ? g.DataRows[0] : GridControl.InvalidRowHandle; }
        public int GetParentRowHandle(int rowHandle)
        {
            EnsureData();
            var g = Group(rowHandle);
            if (g != null) return g.Parent >= 0 ? -(g.Parent + 1) : GridControl.InvalidRowHandle;
            for (int i = groups.Count - 1; i >= 0; i--) if (groups[i].Children.Contains(rowHandle)) return -(i + 1);
            return GridControl.InvalidRowHandle;
        }
        public int GetRowLevel(int rowHandle) { var g = Group(rowHandle); return g != null ? g.Level : IsDataRow(rowHandle) ? GroupCount : 0; }
        public object GetGroupRowValue(int rowHandle) => Group(rowHandle)?.Value;
        /// <summary>
        /// The column argument is ignored here, so any column gives the group's own value.
        /// DevExpress returns the value of the given column for that group row.
        /// </summary>
        public object GetGroupRowValue(int rowHandle, GridColumn column) => GetGroupRowValue(rowHandle);
        public string GetGroupRowDisplayText(int rowHandle)
        {
            var g = Group(rowHandle);
            return g == null ? "" : g.Column.GetTextCaption() + ": " + g.Column.GetDisplayText(g.Value);
        }
        internal IEnumerable<object> GroupValues(int rowHandle, GridColumn column) { var g = Group(rowHandle); return g == null ? Enumerable.Empty<object>() : g.DataRows.Select(h => Norm(GetRowCellValue(h, column))); }

        // ---- focus and selection ----
        public virtual int FocusedRowHandle
        {
            get { EnsureData(); return focusedHandle; }
            set
            {
                EnsureData();
                int old = focusedHandle;
                // A multi-select view focused on no row (a negative handle that is no group row) keeps its selection.
                if (value != GridControl.InvalidRowHandle && !IsValidRowHandle(value)) value = RowCount > 0 && !(value < 0 && MultiSelectEnabled) ? (value < 0 ? GetVisibleRowHandle(0) : GetVisibleRowHandle(RowCount - 1)) : GridControl.InvalidRowHandle;
                focusedHandle = value;
                if (old == value) return;
                if (IsValidRowHandle(value) || !MultiSelectEnabled) selected.Clear();
                if (IsValidRowHandle(value)) selected.Add(value);
                GridControl?.SyncFocus(this);
                // A grid over a binding source moves its current row along (the bound editors follow).
                if (DataSource is ICurrencyManagerProvider cmp && cmp.CurrencyManager != null && IsValidRowHandle(value) && ListIndex(value) >= 0) cmp.CurrencyManager.Position = ListIndex(value);
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(old, value));
                FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(value, GetRow(value)));
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, value));
            }
        }
        protected virtual bool MultiSelectEnabled => false;
        public int[] GetSelectedRows() { EnsureData(); return selected.Where(IsValidRowHandle).OrderBy(h => GetVisibleIndex(h)).ToArray(); }
        public int SelectedRowsCount => GetSelectedRows().Length;
        public bool IsRowSelected(int rowHandle) => selected.Contains(rowHandle);
        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            if (!MultiSelectEnabled) { FocusedRowHandle = rowHandle; return; }
            if (selected.Add(rowHandle)) SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Add, rowHandle));
        }
        public void SelectRows(int startRowHandle, int endRowHandle) { for (int i = Math.Min(GetVisibleIndex(startRowHandle), GetVisibleIndex(endRowHandle)); i <= Math.Max(GetVisibleIndex(startRowHandle), GetVisibleIndex(endRowHandle)); i++) SelectRow(GetVisibleRowHandle(i)); }
        public void UnselectRow(int rowHandle) { if (selected.Remove(rowHandle)) SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Remove, rowHandle)); }
        public void ClearSelection() { selected.Clear(); SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle)); }
        public void SelectAll() { if (!MultiSelectEnabled) return; EnsureData(); foreach (int h in visible) selected.Add(h); SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle)); }
        /// <summary>
        /// This is empty in this stub, unlike DevExpress, which scrolls the view so that the row
        /// comes into sight.
        /// </summary>
        public void MakeRowVisible(int rowHandle) { }
        public void MakeRowVisible(int rowHandle, bool invalidate) { }
        public virtual void MoveFirst() => FocusedRowHandle = GetVisibleRowHandle(0);
        public virtual void MoveLast() => FocusedRowHandle = GetVisibleRowHandle(RowCount - 1);
        public virtual void MoveNext() => FocusedRowHandle = GetVisibleRowHandle(GetVisibleIndex(FocusedRowHandle) + 1);
        public virtual void MovePrev() => FocusedRowHandle = GetVisibleRowHandle(Math.Max(0, GetVisibleIndex(FocusedRowHandle) - 1));

        // ---- filter ----
        public string ActiveFilterString
        {
            get => filterString;
            set
            {
                value = value ?? "";
                filter = CriteriaOperator.Parse(value);
                filterString = filter?.ToString() ?? "";
                Invalidate(false);
                ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public CriteriaOperator ActiveFilterCriteria { get => CriteriaOperator.Parse(filterString); set => ActiveFilterString = value?.ToString(); }
        public bool ActiveFilterEnabled { get => activeFilterEnabled; set { activeFilterEnabled = value; Invalidate(false); } }
        bool activeFilterEnabled = true;
        public void ClearColumnsFilter() => ActiveFilterString = "";
        /// <summary>
        /// This stub only sets IsFindPanelVisible and shows nothing, unlike DevExpress, which
        /// displays the find panel above the rows.
        /// </summary>
        public virtual void ShowFindPanel() => IsFindPanelVisible = true;
        public virtual void HideFindPanel() => IsFindPanelVisible = false;
        public bool IsFindPanelVisible { get; private set; }
        public void ClearSorting() { SortInfo.Clear(); }
        public void ClearGrouping() { foreach (var c in Columns) c.GroupIndex = -1; }

        internal void SortChanged() => Invalidate(false);
        internal void ColumnsChanged() { Invalidate(false); }

        public override void RefreshData() => Invalidate(true);
        public override void LayoutChanged() { if (GridControl != null && GridControl.MainView == this && updateCount == 0) GridControl.RefreshDisplay(); }
        public override void EndUpdate() { base.EndUpdate(); }
        /// <summary>
        /// This is empty here, unlike DevExpress, which repaints the row with its current data.
        /// </summary>
        public virtual void RefreshRow(int rowHandle) { }
        /// <summary>
        /// This is empty here, unlike DevExpress, which redraws the given row.
        /// </summary>
        public void InvalidateRow(int rowHandle) { }
        /// <summary>
        /// This is empty here, unlike DevExpress, which redraws all rows.
        /// </summary>
        public void InvalidateRows() { }

        // ---- in-place editor: a text box over the focused cell of the on-screen table ----
        internal TextBox editor; int editHandle; GridColumn editColumn; string editText;
        public virtual void ShowEditor() => ShowEditor(null);
        // Opens on the focused cell of an editable view and column unless ShowingEditor cancels; typed: the text it starts with.
        internal void ShowEditor(string typed)
        {
            var display = GridControl?.MainView == this ? GridControl.Display : null;
            GridColumn col = FocusedColumn; int h = FocusedRowHandle, r = GetVisibleIndex(h), c = VisibleColumns.IndexOf(col);
            if (editor != null || display == null || c < 0 || r < 0 || r >= display.RowCount || !IsDataRow(h) || (this as Grid.GridView)?.OptionsBehavior.Editable == false || !col.OptionsColumn.AllowEdit || col.OptionsColumn.ReadOnly) return;
            var a = new CancelEventArgs();
            ShowingEditor?.Invoke(this, a);
            if (a.Cancel) return;
            editHandle = h; editColumn = col; editText = PlainText(GetRowCellValue(h, col));
            editor = new CellEditor { Bounds = display.GetCellDisplayRectangle(c, r, false), Font = display.Font, Text = typed ?? editText };
            editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Escape) { e.SuppressKeyPress = true; if (e.KeyCode == Keys.Escape) HideEditor(); else CloseEditor(); } };
            editor.Leave += (s, e) => CloseEditor();
            display.Controls.Add(editor);
            editor.Focus(); editor.SelectionStart = editor.Text.Length;
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }
        // A changed text goes to the row as SetRowCellValue puts it, parsed to the column's type; one that doesn't parse, nowhere.
        public virtual bool PostEditor()
        {
            if (editor == null || editor.Text == editText) return true;
            if (!ParseCell(editor.Text, GetFieldType(editColumn.FieldName), out object value)) return false;
            editText = editor.Text;
            SetRowCellValue(editHandle, editColumn, value);
            return true;
        }
        public virtual void CloseEditor() { PostEditor(); HideEditor(); }
        public virtual void HideEditor()
        {
            var e = editor;
            if (e == null) return;
            editor = null;
            if (e.ContainsFocus) e.Parent.Focus();
            e.Dispose();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }
        // The value as ParseCell takes it back: a number in full, a date as the date editor shows it.
        static string PlainText(object v) => v is DateTime d ? d.ToString("d") : Convert.ToString(v, CultureInfo.CurrentCulture);
        // Empty is no value; a date only a whole date (its year written in full), as the date editor takes it.
        static bool ParseCell(string text, Type type, out object value)
        {
            value = null;
            if (text == "") return true;
            if (type == typeof(DateTime)) { bool ok = DateTime.TryParse(text, out var d) && text.Contains(d.Year.ToString("D4")); value = d; return ok; }
            try { value = Convert.ChangeType(text, type ?? typeof(string), CultureInfo.CurrentCulture); return true; }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return false; }
        }
        // Enter, Tab and Escape reach the box's KeyDown rather than the table's or the form's.
        class CellEditor : TextBox { protected override bool IsInputKey(Keys keyData) => keyData == Keys.Enter || keyData == Keys.Tab || keyData == Keys.Escape || base.IsInputKey(keyData); }

        /// <summary>
        /// This stub only ends the DataRowView edit and always returns true. DevExpress also raises
        /// ValidateRow and returns false when validation fails.
        /// </summary>
        public virtual bool UpdateCurrentRow() { (GetFocusedRow() as DataRowView)?.EndEdit(); return true; }
        public virtual void AddNewRow()
        {
            EnsureData();
            if (list is IBindingList bl && bl.AllowNew) { var item = bl.AddNew(); (item as DataRowView)?.EndEdit(); }
            Invalidate(false);
            FocusedRowHandle = GetRowHandle(list.Count - 1);
            InitNewRow?.Invoke(this, new InitNewRowEventArgs(FocusedRowHandle));
        }
        public virtual void DeleteRow(int rowHandle) { int i = ListIndex(rowHandle); if (i >= 0) { list.RemoveAt(i); Invalidate(false); } }
        public void DeleteSelectedRows() { foreach (int h in GetSelectedRows().OrderByDescending(h => h)) DeleteRow(h); }

        public override void PopulateColumns()
        {
            if (needReload) ResolveSource();
            Columns.Clear();
            if (props == null) return;
            BeginUpdate();
            foreach (PropertyDescriptor p in props)
            {
                if (!p.IsBrowsable || IsRelation(p)) continue;
                var col = Columns.AddField(p.Name);
                col.Caption = CaptionOf(list, p.Name) ?? p.DisplayName;
                col.OptionsColumn.ReadOnly = p.IsReadOnly;
            }
            EndUpdate();
        }
        // Columns for the fields of a list that is not (yet) the view's data source, e.g. a detail table.
        public void PopulateColumns(object dataSource)
        {
            var list = ResolveList(dataSource, "");
            if (list == null) return;
            BeginUpdate();
            Columns.Clear();
            foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(list)) if (p.IsBrowsable && !IsRelation(p)) { var col = Columns.AddField(p.Name); col.Caption = CaptionOf(list, p.Name) ?? p.DisplayName; col.OptionsColumn.ReadOnly = p.IsReadOnly; }
            EndUpdate();
        }
        // A list property (a DataView's child relation) is a detail level of the row, never a column.
        static bool IsRelation(PropertyDescriptor p) => typeof(IList).IsAssignableFrom(p.PropertyType) && !p.PropertyType.IsArray;
        // A column of a DataTable or DataView is captioned with its DataColumn.Caption, where one is set.
        static string CaptionOf(IList list, string fieldName) { var c = (list as DataView)?.Table.Columns[fieldName]; return c != null && c.Caption != c.ColumnName ? c.Caption : null; }
        internal string FieldCaption(string fieldName) => CaptionOf(list, fieldName);
        internal Type GetFieldType(string fieldName) => props?.Find(fieldName, true)?.PropertyType;

        // Cell text for the on-screen table: group rows show their caption in the first column.
        internal string DisplayCellText(int visibleIndex, int visibleColumn)
        {
            int h = GetVisibleRowHandle(visibleIndex);
            if (IsGroupRow(h)) return visibleColumn == 0 ? new string(' ', 2 * Group(h).Level) + GetGroupRowDisplayText(h) : "";
            var cols = VisibleColumns;
            return visibleColumn < cols.Count ? GetRowCellDisplayText(h, cols[visibleColumn]) : "";
        }

        // ---- layout ----
        public override void SaveLayoutToStream(Stream stream, OptionsLayoutBase options)
        {
            // This stub writes only the columns, the filter and the caption. A DevExpress layout
            // also stores the view's option settings and other properties.
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("XtraSerializer")) as XmlElement;
            root.SetAttribute("version", "1.0"); root.SetAttribute("application", "View");
            XmlElement Prop(XmlElement parent, string name, object value)
            {
                var e = doc.CreateElement("property"); e.SetAttribute("name", name);
                if (value != null) e.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
                parent.AppendChild(e); return e;
            }
            var cols = Prop(root, "Columns", null);
            cols.SetAttribute("iskey", "true"); cols.SetAttribute("value", Columns.Count.ToString());
            int n = 0;
            foreach (var c in Columns)
            {
                var it = Prop(cols, "Item" + (++n), null);
                it.SetAttribute("isnull", "true"); it.SetAttribute("iskey", "true");
                Prop(it, "Name", c.Name); Prop(it, "FieldName", c.FieldName); Prop(it, "Caption", c.Caption);
                if (c.VisibleIndex >= 0) Prop(it, "VisibleIndex", c.VisibleIndex);
                Prop(it, "Visible", c.Visible); Prop(it, "Width", c.Width);
                if (c.SortOrder != ColumnSortOrder.None) { Prop(it, "SortOrder", c.SortOrder); Prop(it, "SortIndex", c.SortIndex); }
                if (c.GroupIndex >= 0) Prop(it, "GroupIndex", c.GroupIndex);
                if (c.UnboundType != UnboundColumnType.Bound) Prop(it, "UnboundType", c.UnboundType);
                if (!string.IsNullOrEmpty(c.UnboundExpression)) Prop(it, "UnboundExpression", c.UnboundExpression);
                if (c.DisplayFormat.FormatType != FormatType.None) { Prop(it, "DisplayFormat.FormatType", c.DisplayFormat.FormatType); Prop(it, "DisplayFormat.FormatString", c.DisplayFormat.FormatString); }
            }
            Prop(root, "ActiveFilterString", ActiveFilterString);
            Prop(root, "ActiveFilterEnabled", ActiveFilterEnabled);
            Prop(root, "ViewCaption", ViewCaption);
            var w = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false, OmitXmlDeclaration = true }); // no declaration: layouts are embedded in larger documents
            doc.Save(w); w.Flush();
        }

        // Without options, the view's own OptionsLayout decides which columns are kept and made.
        public new void RestoreLayoutFromStream(Stream stream) => RestoreLayoutFromStream(stream, OptionsLayout);

        // Reads the stand-in's own layout (property elements under XtraSerializer); anything else is ignored. With the
        // full layout (or no options) the view holds just the layout's columns afterwards, those it lacked made anew;
        // with grid layout options, their Columns decide.
        public override void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options)
        {
            var columnOptions = (options as OptionsLayoutGrid)?.Columns;
            var doc = new XmlDocument { XmlResolver = null };
            try { doc.Load(stream); } catch (XmlException) { return; }
            var root = doc.DocumentElement;
            if (root == null || root.Name != "XtraSerializer") return;
            string P(XmlNode n, string name) => (n.SelectSingleNode("property[@name='" + name + "']") as XmlElement)?.InnerText;
            var colsNode = root.SelectSingleNode("property[@name='Columns']");
            BeginUpdate();
            try
            {
                if (colsNode != null)
                {
                    var seen = new HashSet<GridColumn>();
                    var order = new List<KeyValuePair<GridColumn, int>>();
                    var sorts = new List<Tuple<GridColumn, int, ColumnSortOrder>>();
                    foreach (XmlNode item in colsNode.SelectNodes("property"))
                    {
                        string name = P(item, "Name"), field = P(item, "FieldName");
                        var col = (string.IsNullOrEmpty(name) ? null : Columns.ColumnByName(name)) ?? (string.IsNullOrEmpty(field) ? null : Columns.ColumnByFieldName(field));
                        if (col == null)
                        {
                            if (columnOptions?.RemoveOldColumns == true || string.IsNullOrEmpty(field)) continue;
                            col = new GridColumn { Name = name ?? "", FieldName = field };
                            Columns.Add(col);
                        }
                        seen.Add(col);
                        string s;
                        if ((s = P(item, "Caption")) != null) col.Caption = s;
                        if (int.TryParse(P(item, "Width"), out int w)) col.Width = w;
                        if (Enum.TryParse(P(item, "UnboundType"), out UnboundColumnType ut)) col.UnboundType = ut;
                        if ((s = P(item, "UnboundExpression")) != null) col.UnboundExpression = s;
                        if (Enum.TryParse(P(item, "DisplayFormat.FormatType"), out FormatType ft)) { col.DisplayFormat.FormatType = ft; col.DisplayFormat.FormatString = P(item, "DisplayFormat.FormatString") ?? ""; }
                        col.GroupIndex = int.TryParse(P(item, "GroupIndex"), out int gi) ? gi : -1;
                        if (Enum.TryParse(P(item, "SortOrder"), out ColumnSortOrder so) && so != ColumnSortOrder.None)
                            sorts.Add(Tuple.Create(col, int.TryParse(P(item, "SortIndex"), out int si) ? si : 0, so));
                        bool vis = int.TryParse(P(item, "VisibleIndex"), out int vi) && vi >= 0;
                        if (bool.TryParse(P(item, "Visible"), out bool vb) && !vb) vis = false;
                        col.VisibleIndex = -1;
                        if (vis) order.Add(new KeyValuePair<GridColumn, int>(col, vi));
                    }
                    if (columnOptions?.AddNewColumns != true)
                        foreach (var c in Columns.Where(c => !seen.Contains(c)).ToList()) Columns.Remove(c);
                    foreach (var kv in order.OrderBy(k => k.Value)) kv.Key.VisibleIndex = kv.Value;
                    SortInfo.Clear();
                    foreach (var t in sorts.OrderBy(t => t.Item2)) SortInfo.Add(new GridColumnSortInfo(t.Item1, t.Item3));
                }
                string f = P(root, "ActiveFilterString");
                if (f != null) { try { ActiveFilterString = f; } catch (FormatException) { } }
                if (bool.TryParse(P(root, "ActiveFilterEnabled"), out bool fe)) ActiveFilterEnabled = fe;
                string cap = P(root, "ViewCaption"); if (cap != null) ViewCaption = cap;
            }
            finally { EndUpdate(); }
        }

        // ---- exports: header and rows as a page set written by the printing system ----
        internal XtraPrinting.PrintingSystem CreateDocument()
        {
            var ps = new XtraPrinting.PrintingSystem();
            var cols = VisibleColumns;
            float x0 = 20, rowH = 20, top = 40;
            XtraPrinting.Page page = null; float y = 0;
            // With OptionsPrint.AutoWidth on, columns wider than the page together are narrowed to fit between its margins.
            float sum = cols.Sum(c => Math.Max(30, c.Width)), room = new XtraPrinting.Page().PageSize.Width - 2 * x0;
            float k = (this as Grid.GridView)?.OptionsPrint.AutoWidth != false && sum > room ? room / sum : 1;
            void Line(IEnumerable<string> texts)
            {
                if (page == null || y + rowH > page.PageSize.Height - 40) { page = new XtraPrinting.Page(); ps.Pages.Add(page); y = top; }
                float x = x0;
                int i = 0;
                foreach (var t in texts)
                {
                    float w = (i < cols.Count ? Math.Max(30, cols[i].Width) : 100) * k;
                    page.Bricks.Add(new XtraPrinting.TextBrick { Text = t ?? "", Rect = new RectangleF(x, y, w, rowH) });
                    x += w; i++;
                }
                y += rowH;
            }
            Line(cols.Select(c => c.GetTextCaption()));
            for (int i = 0; i < RowCount; i++)
            {
                int h = GetVisibleRowHandle(i);
                if (IsGroupRow(h)) Line(new[] { GetGroupRowDisplayText(h) });
                else Line(cols.Select(c => GetRowCellDisplayText(h, c)));
            }
            return ps;
        }
        public void ExportToXlsx(string filePath) => CreateDocument().ExportToXlsx(filePath);
        public void ExportToXlsx(string filePath, XtraPrinting.XlsxExportOptions options) => CreateDocument().ExportToXlsx(filePath, options);
        public void ExportToXls(string filePath) => CreateDocument().ExportToXls(filePath);
        public void ExportToXls(string filePath, XtraPrinting.XlsExportOptions options) => CreateDocument().ExportToXls(filePath, options);
        public void ExportToPdf(string filePath) => CreateDocument().ExportToPdf(filePath);
        public void ExportToCsv(string filePath) => CreateDocument().ExportToCsv(filePath);
        public void ExportToCsv(string filePath, XtraPrinting.CsvExportOptions options) => CreateDocument().ExportToCsv(filePath, options);
        public void ExportToText(string filePath) => CreateDocument().ExportToText(filePath);
        public void ExportToHtml(string filePath) => CreateDocument().ExportToHtml(filePath);

        // ---- events ----
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowFilterEventHandler CustomRowFilter;
        public event CustomColumnSortEventHandler CustomColumnSort;
        /// <summary>
        /// CellValueChanging is never raised in this stub, unlike DevExpress, which raises it while
        /// an editor's value is being changed.
        /// </summary>
        public event CellValueChangedEventHandler CellValueChanged, CellValueChanging;
        /// <summary>
        /// ValidateRow is never raised in this stub, unlike DevExpress, which raises it before a
        /// modified row is saved.
        /// </summary>
        public event ValidateRowEventHandler ValidateRow;
        public event InitNewRowEventHandler InitNewRow;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ColumnFilterChanged, ShownEditor, HiddenEditor;
        /// <summary>
        /// RowUpdated is never raised in this stub, unlike DevExpress, which raises it after a
        /// modified row has been saved to the data source.
        /// </summary>
        public event RowObjectEventHandler RowUpdated;
    }
}
