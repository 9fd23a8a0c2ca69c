// Stand-in for DevExpress ChartScrollEventHandler: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public delegate void ChartScrollEventHandler(object sender, ChartScrollEventArgs e);
}
