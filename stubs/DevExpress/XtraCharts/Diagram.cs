// Stand-in for DevExpress Diagram: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class Diagram : ChartElement
    {
        internal Native.Chart Chart;
    }
}
