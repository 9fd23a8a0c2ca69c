// Stand-in for DevExpress AnnotationShapePosition: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class AnnotationShapePosition : ChartElement { }
}
