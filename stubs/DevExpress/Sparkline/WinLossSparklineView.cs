// Stand-in for DevExpress WinLossSparklineView: only the members this code calls.
namespace DevExpress.Sparkline
{
    public class WinLossSparklineView : BarSparklineViewBase { }
}
