// Stand-in for DevExpress AnnotationAnchorPoint: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class AnnotationAnchorPoint : ChartElement { }
}
