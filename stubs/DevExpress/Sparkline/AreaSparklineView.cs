// Stand-in for DevExpress AreaSparklineView: only the members this code calls.
namespace DevExpress.Sparkline
{
    public class AreaSparklineView : LineSparklineView
    {
        public byte AreaOpacity { get; set; } = 135;
    }
}
