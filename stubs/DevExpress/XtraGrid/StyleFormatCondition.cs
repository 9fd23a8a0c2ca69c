// Stand-in for DevExpress StyleFormatCondition: only the members this code calls.
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public class StyleFormatCondition
    {
        public StyleFormatCondition() { }
        public StyleFormatCondition(FormatConditionEnum condition, GridColumn column, object tag, object value1) { Condition = condition; Column = column; Tag = tag; Value1 = value1; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ApplyToRow { get; set; }
        public GridColumn Column { get; set; }
        public string ColumnName { get => Column?.Name ?? columnName; set => columnName = value; }
        string columnName = "";
        public FormatConditionEnum Condition { get; set; }
        public string Expression { get; set; } = "";
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
    }
}
