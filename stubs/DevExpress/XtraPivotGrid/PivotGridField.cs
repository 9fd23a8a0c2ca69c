// Stand-in for DevExpress PivotGridField: only the members this code calls.
using System;
using System.Globalization;
using DevExpress.Data.PivotGrid;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraPivotGrid
{
    /// <summary>A pivot field: a data member placed in an area; a date member may be grouped by an interval.</summary>
    public class PivotGridField
    {
        PivotArea area = PivotArea.FilterArea;
        int areaIndex = -1;
        bool visible = true;
        public PivotGridField() { }
        public PivotGridField(string fieldName, PivotArea area) { FieldName = fieldName; this.area = area; }
        internal PivotGridControl PivotGrid { get; set; }
        public string Name { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Caption { get; set; } = "";
        public string UnboundFieldName { get; set; } = "";
        public string UnboundExpression { get; set; } = "";
        public PivotGroupInterval GroupInterval { get; set; }
        public PivotSummaryType SummaryType { get; set; } = PivotSummaryType.Sum;
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public FormatInfo TotalValueFormat { get; } = new FormatInfo();
        public RepositoryItem FieldEdit { get; set; }
        public PivotGridFieldOptions Options { get; } = new PivotGridFieldOptions();
        public PivotArea Area
        {
            get => area;
            set { if (area == value) return; area = value; PivotGrid?.OnFieldAreaChanged(this); }
        }
        public int AreaIndex { get => areaIndex; set { areaIndex = value; PivotGrid?.LayoutChanged(); } }
        public bool Visible { get => visible; set { visible = value; PivotGrid?.LayoutChanged(); } }
        /// <summary>Type of the values the field shows: the member's type, or int for a date part.</summary>
        public Type DataType
        {
            get
            {
                Type type = PivotGrid?.GetMemberType(FieldName) ?? typeof(object);
                return type == typeof(DateTime) && GroupInterval != PivotGroupInterval.Default && GroupInterval != PivotGroupInterval.Date
                    && GroupInterval != PivotGroupInterval.DateMonthYear && GroupInterval != PivotGroupInterval.DateQuarterYear ? typeof(int) : type;
            }
        }
        internal object Group(object value)
        {
            if (!(value is DateTime d)) return value is DBNull ? null : value;
            switch (GroupInterval)
            {
                case PivotGroupInterval.Date: return d.Date;
                case PivotGroupInterval.DateDay: return d.Day;
                case PivotGroupInterval.DateDayOfWeek: return (int)d.DayOfWeek;
                case PivotGroupInterval.DateDayOfYear: return d.DayOfYear;
                case PivotGroupInterval.DateWeekOfMonth: return (d.Day - 1) / 7 + 1;
                case PivotGroupInterval.DateWeekOfYear: return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                case PivotGroupInterval.DateMonth: return d.Month;
                case PivotGroupInterval.DateQuarter: return (d.Month + 2) / 3;
                case PivotGroupInterval.DateYear: return d.Year;
                case PivotGroupInterval.DateMonthYear: return new DateTime(d.Year, d.Month, 1);
                case PivotGroupInterval.DateQuarterYear: return new DateTime(d.Year, (d.Month - 1) / 3 * 3 + 1, 1);
                case PivotGroupInterval.DateHour: return new DateTime(d.Year, d.Month, d.Day, d.Hour, 0, 0);
                case PivotGroupInterval.Hour: return d.Hour;
                default: return d;
            }
        }
        public override string ToString() => string.IsNullOrEmpty(Caption) ? FieldName : Caption;
    }
}
