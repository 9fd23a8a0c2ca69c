// Stand-in for DevExpress PivotGroupInterval: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public enum PivotGroupInterval { Default, Date, DateDay, DateDayOfWeek, DateDayOfYear, DateWeekOfMonth, DateWeekOfYear, DateMonth, DateQuarter, DateYear, DateMonthYear, DateQuarterYear, DateHour, Hour, Alphabetical, Numeric, Custom }
}
