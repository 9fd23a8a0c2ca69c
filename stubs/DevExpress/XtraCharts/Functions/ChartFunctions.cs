// Stand-in for DevExpress ChartFunctions: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraCharts.Functions
{
    public static class ChartFunctions { }
}
