// Stand-in for DevExpress BarSparklineViewBase: only the members this code calls.
namespace DevExpress.Sparkline
{
    public class BarSparklineViewBase : SparklineViewBase
    {
        public int BarDistance { get; set; } = 2;
    }
}
