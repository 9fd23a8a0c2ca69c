// Stand-in for DevExpress SparklineViewType: only the members this code calls (the code only imports this namespace).
namespace DevExpress.Sparkline.Core
{
    public enum SparklineViewType { Line, Area, Bar, WinLoss }
}
