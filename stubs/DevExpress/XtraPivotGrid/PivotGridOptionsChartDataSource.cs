// Stand-in for DevExpress PivotGridOptionsChartDataSource: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public class PivotGridOptionsChartDataSource
    {
        public bool ProvideDataByColumns { get; set; } = true;
        public bool SelectionOnly { get; set; } = true;
        public bool ProvideColumnGrandTotals { get; set; }
        public bool ProvideRowGrandTotals { get; set; }
        public int MaxAllowedSeriesCount { get; set; } = 10;
    }
}
