// Stand-in for DevExpress ChartData: only the members this code calls.
namespace DevExpress.Spreadsheet.Charts
{
    public class ChartData
    {
        ChartData(Range range) { RangeValue = range; }
        public Range RangeValue { get; }
        public static ChartData FromRange(Range range) => new ChartData(range);
    }
}
