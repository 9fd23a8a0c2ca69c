// Stand-in for DevExpress DateTimeGridAlignment: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum DateTimeGridAlignment { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }
}
