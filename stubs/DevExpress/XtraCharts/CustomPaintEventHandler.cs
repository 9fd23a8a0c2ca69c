// Stand-in for DevExpress CustomPaintEventHandler: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public delegate void CustomPaintEventHandler(object sender, CustomPaintEventArgs e);
}
