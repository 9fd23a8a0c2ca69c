// Stand-in for DevExpress CustomDrawSeriesPointEventHandler: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);
}
