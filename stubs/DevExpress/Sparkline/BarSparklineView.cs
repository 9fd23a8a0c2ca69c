// Stand-in for DevExpress BarSparklineView: only the members this code calls.
namespace DevExpress.Sparkline
{
    public class BarSparklineView : BarSparklineViewBase { }
}
