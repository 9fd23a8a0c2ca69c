// Stand-in for DevExpress GridColumn: only the members this code calls.
using System;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        string fieldName = "", caption = "", unboundExpression = "";
        int visibleIndex = -1, groupIndex = -1, width = 75;
        ColumnSortOrder sortOrder;
        UnboundColumnType unboundType;
        CriteriaOperator parsed; bool parsedOk;

        public ColumnView View { get; internal set; }
        public string Name { get; set; } = "";
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; View?.ColumnsChanged(); } }
        public string Caption { get => caption; set { caption = value ?? ""; View?.LayoutChanged(); } }
        public string CustomizationCaption { get; set; } = "";
        public string ToolTip { get; set; } = "";
        public object Tag { get; set; }
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
        public int ColumnHandle { get; set; } = -1;
        public Type ColumnType => View?.GetFieldType(FieldName) ?? (UnboundType == UnboundColumnType.Bound ? typeof(object) : UnboundTypeToType());
        public RepositoryItem ColumnEdit { get; set; }
        // The column's editor, else the grid's default one for its type: a date editor for a DateTime column.
        public RepositoryItem RealColumnEdit => ColumnEdit ?? (ColumnType == typeof(DateTime) ? DefaultDateEdit : null);
        static readonly RepositoryItemDateEdit DefaultDateEdit = new RepositoryItemDateEdit();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo GroupFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        [TypeConverter(typeof(ExpandableObjectConverter))] public GridColumnSummaryItem SummaryItem { get; } = new GridColumnSummaryItem();
        public FixedStyle Fixed { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public int MaxWidth { get; set; }
        public int MinWidth { get; set; } = 20;
        public int Width { get => width; set { width = value; View?.LayoutChanged(); } }
        public int VisibleWidth => Visible ? Width : 0;
        public bool ReadOnly => OptionsColumn.ReadOnly;

        public UnboundColumnType UnboundType { get => unboundType; set { unboundType = value; View?.ColumnsChanged(); } }
        public string UnboundExpression { get => unboundExpression; set { unboundExpression = value ?? ""; parsedOk = false; View?.ColumnsChanged(); } }
        internal CriteriaOperator ParsedExpression { get { if (!parsedOk) { parsed = CriteriaOperator.Parse(unboundExpression); parsedOk = true; } return parsed; } }
        Type UnboundTypeToType()
        {
            switch (UnboundType)
            {
                case UnboundColumnType.Integer: return typeof(int);
                case UnboundColumnType.Decimal: return typeof(decimal);
                case UnboundColumnType.DateTime: return typeof(DateTime);
                case UnboundColumnType.String: return typeof(string);
                case UnboundColumnType.Boolean: return typeof(bool);
                default: return typeof(object);
            }
        }

        public bool Visible { get => visibleIndex >= 0; set { if (value != Visible) VisibleIndex = value ? int.MaxValue : -1; } }
        // Setting a position moves the column there among the visible ones (others shift).
        public int VisibleIndex
        {
            get => visibleIndex;
            set
            {
                if (View == null) { visibleIndex = value < 0 ? -1 : value; return; }
                View.Columns.MoveVisible(this, value);
                View.LayoutChanged();
            }
        }
        internal void SetVisibleIndexCore(int value) => visibleIndex = value;
        public int GroupIndex { get => groupIndex; set { groupIndex = value; View?.ColumnsChanged(); } }
        public ColumnSortOrder SortOrder
        {
            get => View == null ? sortOrder : View.SortInfo[this]?.SortOrder ?? ColumnSortOrder.None;
            set { sortOrder = value; View?.SortInfo.SetColumnSort(this, value, -1); }
        }
        public int SortIndex
        {
            get => View == null ? -1 : View.SortInfo.IndexOf(View.SortInfo[this]);
            set { if (View != null) View.SortInfo.SetColumnSort(this, value < 0 ? ColumnSortOrder.None : SortOrder == ColumnSortOrder.None ? ColumnSortOrder.Ascending : SortOrder, value); }
        }
        internal ColumnSortOrder PendingSortOrder => sortOrder;

        public string GetCaption() => string.IsNullOrEmpty(Caption) ? View?.FieldCaption(FieldName) ?? SplitName(FieldName) : Caption;
        public string GetTextCaption() => GetCaption();
        static string SplitName(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++) { if (i > 0 && char.IsUpper(s[i]) && !char.IsUpper(s[i - 1])) sb.Append(' '); sb.Append(s[i]); }
            return sb.ToString();
        }
        // The column's display format wins; else the (default) editor's text; else the value's own text.
        internal string GetDisplayText(object value)
        {
            if (DisplayFormat.FormatType == FormatType.None && RealColumnEdit != null) return RealColumnEdit.GetDisplayText(value);
            try { return DisplayFormat.GetDisplayText(value); } catch (FormatException) { return value?.ToString() ?? ""; }
        }
        /// <summary>
        /// Does nothing in this stub, while in DevExpress BestFit resizes the column to fit its
        /// contents.
        /// </summary>
        public void BestFit() { }
        public override string ToString() => GetCaption();
    }
}
