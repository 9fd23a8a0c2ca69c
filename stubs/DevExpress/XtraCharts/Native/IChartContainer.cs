// Stand-in for DevExpress IChartContainer: only the members this code calls.
namespace DevExpress.XtraCharts.Native
{
    /// <summary>A control that holds a chart (the chart control, the report chart).</summary>
    public interface IChartContainer
    {
        Chart Chart { get; }
    }
}
