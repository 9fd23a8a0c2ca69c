// Stand-in for DevExpress LineSparklineView: only the members this code calls.
namespace DevExpress.Sparkline
{
    public class LineSparklineView : SparklineViewBase { }
}
