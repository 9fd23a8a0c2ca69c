// Stand-in for DevExpress StyleFormatCondition: only the members this code calls.
using System;
using System.ComponentModel;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public class StyleFormatCondition
    {
        public StyleFormatCondition() { }
        public StyleFormatCondition(FormatConditionEnum condition, GridColumn column, object tag, object value1) { Condition = condition; Column = column; Tag = tag; Value1 = value1; }
        // The conditions window's property grid opens the appearance and takes the values as typed.
        [TypeConverter(typeof(ExpandableObjectConverter))] public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ApplyToRow { get; set; }
        public GridColumn Column { get; set; }
        public string ColumnName { get => Column?.Name ?? columnName; set => columnName = value; }
        string columnName = "";
        public FormatConditionEnum Condition { get; set; }
        public string Expression { get; set; } = "";
        [TypeConverter(typeof(StringConverter))] public object Value1 { get; set; }
        [TypeConverter(typeof(StringConverter))] public object Value2 { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }

        // Whether a cell value meets the condition; an Expression reads the row's fields through the criteria filter.
        internal bool Fits(object value, Func<string, object> field)
        {
            int C(object v) => CriteriaEvaluator.Compare(value is DBNull ? null : value, v is DBNull ? null : v);
            bool between = value != null && C(Value1) >= 0 && C(Value2) <= 0;
            switch (Condition)
            {
                case FormatConditionEnum.Equal: return C(Value1) == 0;
                case FormatConditionEnum.NotEqual: return C(Value1) != 0;
                case FormatConditionEnum.Between: return between;
                case FormatConditionEnum.NotBetween: return value != null && !between;
                case FormatConditionEnum.Less: return value != null && C(Value1) < 0;
                case FormatConditionEnum.Greater: return value != null && C(Value1) > 0;
                case FormatConditionEnum.GreaterOrEqual: return value != null && C(Value1) >= 0;
                case FormatConditionEnum.LessOrEqual: return value != null && C(Value1) <= 0;
                case FormatConditionEnum.Expression:
                    try { return CriteriaEvaluator.Fit(CriteriaOperator.Parse(Expression), n => { var v = field(n); return v is DBNull ? null : v; }); } catch (Exception) { return false; }
            }
            return false;
        }
    }
}
