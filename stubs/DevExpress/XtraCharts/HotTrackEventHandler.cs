// Stand-in for DevExpress HotTrackEventHandler: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public delegate void HotTrackEventHandler(object sender, HotTrackEventArgs e);
}
