// Stand-in for DevExpress GanttDrawOptions: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class GanttDrawOptions : RangeBarDrawOptions { }
}
