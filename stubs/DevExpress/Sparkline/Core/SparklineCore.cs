// Stand-in for DevExpress SparklineCore: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.Sparkline.Core
{
    public static class SparklineCore { }
}
