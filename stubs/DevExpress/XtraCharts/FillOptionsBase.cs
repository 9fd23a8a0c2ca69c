// Stand-in for DevExpress FillOptionsBase: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class FillOptionsBase : ChartElement { }
}
