// Stand-in for DevExpress AnnotationRepository: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class AnnotationRepository : NamedChartCollection<Annotation> { }
}
