// Stand-in for DevExpress TimeScaleDay: only the members this code calls.
namespace DevExpress.XtraScheduler
{
    public class TimeScaleDay : TimeScale
    {
    }
}
