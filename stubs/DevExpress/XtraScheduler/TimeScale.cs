// Stand-in for DevExpress TimeScale: only the members this code calls.
namespace DevExpress.XtraScheduler
{
    public class TimeScale
    {
    }
}
