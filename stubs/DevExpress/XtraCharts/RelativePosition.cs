// Stand-in for DevExpress RelativePosition: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class RelativePosition : AnnotationShapePosition
    {
        public double Angle { get; set; }
        public double ConnectorLength { get; set; } = 45;
    }
}
