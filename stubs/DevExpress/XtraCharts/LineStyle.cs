// Stand-in for DevExpress LineStyle: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class LineStyle : ChartElement
    {
        public DashStyle DashStyle { get; set; } = DashStyle.Solid;
        public int Thickness { get; set; } = 1;
    }
}
