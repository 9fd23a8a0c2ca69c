// Stand-in for DevExpress PivotGridControl: only the members this code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data.PivotGrid;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPivotGrid.Customization;
using DevExpress.XtraPivotGrid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraPivotGrid
{
    /// <summary>
    /// Pivot table over its DataSource (a list, table or view): the source rows are grouped by the
    /// visible row and column fields (ordered by AreaIndex) and the data fields are summarised per
    /// cell, with a grand total row and column. Cells are addressed by data-cell indexes; a plain
    /// grid shows the table; right-click opens the menu and the field list.
    /// </summary>
    public class PivotGridControl : Control, ISupportInitialize
    {
        readonly PivotGridViewInfoData data;
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect, BackgroundColor = SystemColors.Window
        };
        object dataSource;
        int lockCount;
        bool dirty = true;
        List<object> rows = new List<object>();
        PropertyDescriptorCollection props = new PropertyDescriptorCollection(null);
        PivotGridField[] rowFields = new PivotGridField[0], columnFields = new PivotGridField[0], dataFields = new PivotGridField[0];
        List<object[]> rowKeys = new List<object[]>(), columnKeys = new List<object[]>();
        List<Group> groups = new List<Group>();
        class Group { public object[] Column, Row; public List<object> Rows; }

        public PivotGridControl()
        {
            Fields = new PivotGridFieldCollection(this);
            Cells = new PivotGridCells(this);
            OptionsDataField = new PivotGridOptionsDataField(this);
            data = CreateData();
            Controls.Add(grid);
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= HeaderColumns) CellDoubleClick?.Invoke(this, new PivotCellEventArgs(this, e.ColumnIndex - HeaderColumns, e.RowIndex)); };
            grid.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) ShowMenu(e.Location); };
        }
        protected virtual PivotGridViewInfoData CreateData() => new PivotGridViewInfoData(this);
        /// <summary>
        /// Empty in this stub, so setting DataSource or fields during initialization rebuilds the
        /// table each time; DevExpress holds the layout until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        public PivotGridFieldCollection Fields { get; }
        public PivotGridCells Cells { get; }
        public object DataSource { get => dataSource; set { dataSource = value; LayoutChanged(); } }
        public PivotGridOptionsChartDataSource OptionsChartDataSource { get; } = new PivotGridOptionsChartDataSource();
        public PivotGridOptionsDataField OptionsDataField { get; }
        /// <summary>
        /// Never read by this stub, so the table looks the same whatever these options hold, unlike
        /// DevExpress.
        /// </summary>
        public PivotGridOptionsLayout OptionsLayout { get; } = new PivotGridOptionsLayout();
        public PivotGridOptionsView OptionsView { get; } = new PivotGridOptionsView();
        /// <summary>
        /// Stored only: the stub's grid uses none of these, unlike DevExpress.
        /// </summary>
        public BorderStyles BorderStyle { get; set; } = BorderStyles.Default;
        public object HeaderImages { get; set; }
        public object ValueImages { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public CustomizationForm CustomizationForm { get; private set; }

        public event PivotCellEventHandler CellDoubleClick;
        /// <summary>
        /// Never raised by this stub, whose cells are read-only; DevExpress raises it when an
        /// in-place cell editor changes a value.
        /// </summary>
        public event EditValueChangedEventHandler EditValueChanged;
        public event PivotFieldEventHandler FieldAreaChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0) lockCount--; LayoutChanged(); }
        public void RefreshData() => LayoutChanged();
        internal void OnFieldAreaChanged(PivotGridField field) { LayoutChanged(); FieldAreaChanged?.Invoke(this, new PivotFieldEventArgs(field)); }
        internal void LayoutChanged()
        {
            dirty = true;
            if (lockCount == 0) ShowTable();
        }

        // ---- the pivot table
        void EnsureLayout()
        {
            if (!dirty) return;
            dirty = false;
            rows = (ListBindingHelper.GetList(dataSource) as IList)?.Cast<object>().ToList() ?? new List<object>();
            props = dataSource == null ? new PropertyDescriptorCollection(null) : ListBindingHelper.GetListItemProperties(dataSource);
            PivotGridField[] InArea(PivotArea area) => Fields.Where(f => f.Visible && f.Area == area).OrderBy(f => f.AreaIndex).ToArray();
            rowFields = InArea(PivotArea.RowArea);
            columnFields = InArea(PivotArea.ColumnArea);
            dataFields = InArea(PivotArea.DataArea);
            // the source rows grouped by their full column and row field values
            groups = rows.Select(r => new Group { Column = columnFields.Select(f => Value(r, f)).ToArray(), Row = rowFields.Select(f => Value(r, f)).ToArray(), Rows = new List<object> { r } })
                .GroupBy(g => KeyText(g.Column) + "\u0002" + KeyText(g.Row))
                .Select(x => new Group { Column = x.First().Column, Row = x.First().Row, Rows = x.SelectMany(g => g.Rows).ToList() }).ToList();
            rowKeys = Keys(groups.Select(g => g.Row));
            columnKeys = Keys(groups.Select(g => g.Column));
        }
        static string KeyText(object[] key) => string.Join("\u0001", key.Select(v => Convert.ToString(v)));
        static List<object[]> Keys(IEnumerable<object[]> fullKeys)
        {
            List<object[]> keys = fullKeys.Where(k => k.Length > 0).GroupBy(KeyText).Select(g => g.First())
                .OrderBy(k => k, Comparer<object[]>.Create((x, y) => x.Zip(y, CompareValues).FirstOrDefault(c => c != 0))).ToList();
            keys.Add(new object[0]);
            return keys;
        }
        static int CompareValues(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            try { return Comparer.Default.Compare(a, b); }
            catch (ArgumentException) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
        }
        object Value(object row, PivotGridField field) => field.Group(props.Find(field.FieldName, true)?.GetValue(row));
        static bool Same(object a, object b) => Equals(a, b) || Convert.ToString(a) == Convert.ToString(b);
        static bool Matches(object[] key, object[] values) => values.Length <= key.Length && values.Select((v, i) => Same(key[i], v)).All(m => m);
        List<object> Match(object[] columnValues, object[] rowValues) =>
            groups.Where(g => Matches(g.Column, columnValues) && Matches(g.Row, rowValues)).SelectMany(g => g.Rows).ToList();
        object Summary(List<object> matched, PivotGridField field)
        {
            if (field == null) return null;
            PropertyDescriptor p = props.Find(field.FieldName, true);
            List<object> values = matched.Select(r => p?.GetValue(r)).Where(v => v != null && !(v is DBNull)).ToList();
            if (field.SummaryType == PivotSummaryType.Count) return values.Count;
            if (values.Count == 0) return null;
            try
            {
                switch (field.SummaryType)
                {
                    case PivotSummaryType.Min: return values.OrderBy(v => v, Comparer<object>.Create(CompareValues)).First();
                    case PivotSummaryType.Max: return values.OrderBy(v => v, Comparer<object>.Create(CompareValues)).Last();
                    case PivotSummaryType.Average: return values.Average(v => Convert.ToDecimal(v));
                    // Any other summary type gives the sum here, unlike DevExpress, which computes
                    // each type in its own way.
                    default: return values.Sum(v => Convert.ToDecimal(v));
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException) { return null; }
        }

        bool DataInRows => OptionsDataField.Area == PivotDataArea.RowArea;
        int DataCount => Math.Max(1, dataFields.Length);
        object[] ColumnKey(int c) => columnKeys[DataInRows ? c : c / DataCount];
        object[] RowKey(int r) => rowKeys[DataInRows ? r / DataCount : r];
        internal int ColumnCount { get { EnsureLayout(); return columnKeys.Count * (DataInRows ? 1 : DataCount); } }
        internal int RowCount { get { EnsureLayout(); return rowKeys.Count * (DataInRows ? DataCount : 1); } }
        internal PivotGridField GetDataField(int c, int r) { EnsureLayout(); return dataFields.Length == 0 ? null : dataFields[(DataInRows ? r : c) % DataCount]; }
        internal PivotGridField[] GetCellFields(bool column, int c, int r) { EnsureLayout(); return column ? columnFields.Take(ColumnKey(c).Length).ToArray() : rowFields.Take(RowKey(r).Length).ToArray(); }
        internal object GetCellFieldValue(PivotGridField field, int c, int r)
        {
            EnsureLayout();
            int i = Array.IndexOf(columnFields, field);
            object[] key = i >= 0 ? ColumnKey(c) : RowKey(r);
            if (i < 0) i = Array.IndexOf(rowFields, field);
            return i >= 0 && i < key.Length ? key[i] : null;
        }
        internal Type GetMemberType(string fieldName)
        {
            EnsureLayout();
            Type type = props.Find(fieldName, true)?.PropertyType;
            return type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
        }

        /// <summary>Summary of dataField over the rows whose first column/row field values equal the given ones (empty = total); null when no row matches.</summary>
        public object GetCellValue(object[] columnValues, object[] rowValues, PivotGridField dataField)
        {
            EnsureLayout();
            List<object> matched = Match(columnValues, rowValues);
            return matched.Count == 0 ? null : Summary(matched, dataField);
        }
        public object GetCellValue(int columnIndex, int rowIndex) { EnsureLayout(); return Summary(Match(ColumnKey(columnIndex), RowKey(rowIndex)), GetDataField(columnIndex, rowIndex)); }
        public PivotDrillDownDataSource CreateDrillDownDataSource() { EnsureLayout(); return new PivotDrillDownDataSource(rows, props); }
        internal PivotDrillDownDataSource CreateDrillDownDataSource(int columnIndex, int rowIndex) { EnsureLayout(); return new PivotDrillDownDataSource(Match(ColumnKey(columnIndex), RowKey(rowIndex)), props); }

        /// <summary>
        /// The cells a chart bound to the pivot shows, as (series, argument, value): a series per column and a point
        /// per row (the other way round unless ProvideDataByColumns); grand totals only when asked for or alone.
        /// </summary>
        internal IEnumerable<Tuple<string, string, object>> ChartCells()
        {
            EnsureLayout();
            int[] columns = Enumerable.Range(0, ColumnCount).Where(c => ColumnKey(c).Length > 0 || OptionsChartDataSource.ProvideColumnGrandTotals || columnKeys.Count == 1).ToArray();
            int[] rows = Enumerable.Range(0, RowCount).Where(r => RowKey(r).Length > 0 || OptionsChartDataSource.ProvideRowGrandTotals || rowKeys.Count == 1).ToArray();
            string ColumnText(int c) => HeaderText(ColumnKey(c)) + (dataFields.Length > 1 && !DataInRows ? " - " + GetDataField(c, 0) : "");
            string RowText(int r) => HeaderText(RowKey(r)) + (dataFields.Length > 1 && DataInRows ? " - " + GetDataField(0, r) : "");
            return OptionsChartDataSource.ProvideDataByColumns
                ? from c in columns from r in rows select Tuple.Create(ColumnText(c), RowText(r), GetCellValue(c, r))
                : from r in rows from c in columns select Tuple.Create(RowText(r), ColumnText(c), GetCellValue(c, r));
        }

        // ---- showing and exporting the table
        int HeaderColumns => Math.Max(1, rowFields.Length);
        static string HeaderText(object[] key) => key.Length == 0 ? "Grand Total" : string.Join(" | ", key.Select(v => Convert.ToString(v)));
        List<string[]> TableLines()
        {
            EnsureLayout();
            int columns = ColumnCount;
            var lines = new List<string[]>();
            lines.Add(Enumerable.Range(0, HeaderColumns).Select(i => i < rowFields.Length ? rowFields[i].ToString() : "")
                .Concat(Enumerable.Range(0, columns).Select(c => HeaderText(ColumnKey(c)) + (dataFields.Length > 1 && !DataInRows ? " - " + GetDataField(c, 0) : ""))).ToArray());
            for (int r = 0; r < RowCount; r++)
            {
                object[] key = RowKey(r);
                IEnumerable<string> head = Enumerable.Range(0, HeaderColumns).Select(i => key.Length == 0 ? (i == 0 ? "Grand Total" : "") : i < key.Length ? Convert.ToString(key[i]) : "");
                if (DataInRows && dataFields.Length > 1) head = head.Select((h, i) => i == HeaderColumns - 1 ? h + " - " + GetDataField(0, r) : h);
                lines.Add(head.Concat(Enumerable.Range(0, columns).Select(c => GetDataField(c, r)?.CellFormat.GetDisplayText(GetCellValue(c, r)) ?? "")).ToArray());
            }
            return lines;
        }
        void ShowTable()
        {
            List<string[]> lines = TableLines();
            grid.Rows.Clear();
            grid.ColumnCount = lines[0].Length;
            for (int i = 0; i < lines[0].Length; i++) { grid.Columns[i].HeaderText = lines[0][i]; grid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable; }
            foreach (string[] line in lines.Skip(1)) grid.Rows.Add(line);
        }
        public void ExportToXlsx(string filePath, TextExportMode textExportMode)
        {
            PrintingSystem ps = new PrintingSystem();
            Page page = new Page();
            ps.Pages.Add(page);
            List<string[]> lines = TableLines();
            for (int r = 0; r < lines.Count; r++)
                for (int c = 0; c < lines[r].Length; c++) page.Bricks.Add(new TextBrick { Text = lines[r][c], Rect = new RectangleF(20 + c * 100, 40 + r * 20, 100, 20) });
            // Cells go out as the display strings from TableLines whatever textExportMode asks
            // for; DevExpress exports raw values when the mode is Value.
            ps.ExportToXlsx(filePath, new XlsxExportOptions(textExportMode));
        }

        void ShowMenu(Point location)
        {
            DataGridView.HitTestInfo hit = grid.HitTest(location.X, location.Y);
            PivotGridField field = hit.ColumnIndex < 0 ? null : hit.ColumnIndex < rowFields.Length ? rowFields[hit.ColumnIndex] : hit.ColumnIndex >= HeaderColumns ? GetDataField(hit.ColumnIndex - HeaderColumns, Math.Max(0, hit.RowIndex)) : null;
            DXPopupMenu menu = new DXPopupMenu();
            // The menu starts with only the field list item; DevExpress fills it with further
            // commands that depend on where the user clicked.
            menu.Items.Add(new DXMenuItem("Show Field List", (s, e) => ShowCustomization()));
            PopupMenuShowingEventArgs args = new PopupMenuShowingEventArgs(menu, field);
            PopupMenuShowing?.Invoke(this, args);
            if (!args.Allow) return;
            ContextMenuStrip strip = new ContextMenuStrip();
            foreach (DXMenuItem item in menu.Items)
            {
                if (item.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(item.Caption, null, (s, e) => item.OnClick());
            }
            strip.Show(grid, location);
        }
        internal void ShowCustomization()
        {
            if (CustomizationForm == null)
            {
                CustomizationForm = data.NewCustomizationForm();
                CustomizationForm.FormClosed += (s, e) => CustomizationForm = null;
            }
            CustomizationForm.Show(FindForm());
            CustomizationForm.Activate();
        }

        // ---- layout in the stand-in's own XML
        public void SaveLayoutToStream(Stream stream)
        {
            new XElement("PivotGridLayout", new XAttribute("DataArea", OptionsDataField.Area),
                Fields.Select(f => new XElement("Field", new XAttribute("Name", f.Name), new XAttribute("FieldName", f.FieldName), new XAttribute("Caption", f.Caption),
                    new XAttribute("Area", f.Area), new XAttribute("AreaIndex", f.AreaIndex), new XAttribute("Visible", f.Visible), new XAttribute("SummaryType", f.SummaryType),
                    new XAttribute("GroupInterval", f.GroupInterval), new XAttribute("UnboundFieldName", f.UnboundFieldName), new XAttribute("UnboundExpression", f.UnboundExpression),
                    new XAttribute("CellFormat", f.CellFormat.FormatString), new XAttribute("CellFormatType", f.CellFormat.FormatType),
                    new XAttribute("TotalValueFormat", f.TotalValueFormat.FormatString), new XAttribute("TotalValueFormatType", f.TotalValueFormat.FormatType)))).Save(stream);
        }
        /// <summary>Fields are matched by Name (then field name); fields only in the layout are added. Foreign XML is ignored.</summary>
        public void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options)
        {
            // The options argument is never read, unlike DevExpress, which restores only the parts
            // it selects.
            XElement layout = XElement.Load(stream);
            if (layout.Name != "PivotGridLayout") return;
            T Parse<T>(XElement e, string name, T fallback) where T : struct => Enum.TryParse((string)e.Attribute(name), out T v) ? v : fallback;
            BeginUpdate();
            try
            {
                OptionsDataField.Area = Parse(layout, "DataArea", OptionsDataField.Area);
                foreach (XElement e in layout.Elements("Field"))
                {
                    string name = (string)e.Attribute("Name") ?? "", fieldName = (string)e.Attribute("FieldName") ?? "";
                    PivotGridField f = Fields.FirstOrDefault(x => name != "" ? x.Name == name : x.FieldName == fieldName);
                    if (f == null) Fields.Add(f = new PivotGridField { Name = name });
                    f.FieldName = fieldName;
                    f.Caption = (string)e.Attribute("Caption") ?? f.Caption;
                    f.Area = Parse(e, "Area", f.Area);
                    f.AreaIndex = (int?)e.Attribute("AreaIndex") ?? f.AreaIndex;
                    f.Visible = (bool?)e.Attribute("Visible") ?? f.Visible;
                    f.SummaryType = Parse(e, "SummaryType", f.SummaryType);
                    f.GroupInterval = Parse(e, "GroupInterval", f.GroupInterval);
                    f.UnboundFieldName = (string)e.Attribute("UnboundFieldName") ?? f.UnboundFieldName;
                    f.UnboundExpression = (string)e.Attribute("UnboundExpression") ?? f.UnboundExpression;
                    f.CellFormat.FormatString = (string)e.Attribute("CellFormat") ?? f.CellFormat.FormatString;
                    f.CellFormat.FormatType = Parse(e, "CellFormatType", f.CellFormat.FormatType);
                    f.TotalValueFormat.FormatString = (string)e.Attribute("TotalValueFormat") ?? f.TotalValueFormat.FormatString;
                    f.TotalValueFormat.FormatType = Parse(e, "TotalValueFormatType", f.TotalValueFormat.FormatType);
                }
            }
            finally { EndUpdate(); }
        }
    }
}
