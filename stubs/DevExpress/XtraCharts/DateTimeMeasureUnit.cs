// Stand-in for DevExpress DateTimeMeasureUnit: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum DateTimeMeasureUnit { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }
}
