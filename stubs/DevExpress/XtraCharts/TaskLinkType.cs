// Stand-in for DevExpress TaskLinkType: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum TaskLinkType { FinishToStart, StartToStart, FinishToFinish, StartToFinish }
}
