// Stand-in for DevExpress TimeScaleCollection: only the members this code calls.
namespace DevExpress.XtraScheduler
{
    public class TimeScaleCollection : System.Collections.ObjectModel.Collection<TimeScale>
    {
    }
}
