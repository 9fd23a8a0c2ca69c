// Stand-in for DevExpress Annotation: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class Annotation : ChartElementNamed
    {
        public Annotation() { }
        public Annotation(string name) : base(name) { }
        public AnnotationAnchorPoint AnchorPoint { get; set; } = new AnnotationAnchorPoint();
        public AnnotationShapePosition ShapePosition { get; set; } = new RelativePosition();
        public Color BackColor { get; set; } = Color.Empty;
        public Shadow Shadow { get; } = new Shadow();
        public int ZOrder { get; set; }
        public bool Visible { get; set; } = true;
    }
}
