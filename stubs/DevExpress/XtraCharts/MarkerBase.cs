// Stand-in for DevExpress MarkerBase: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class MarkerBase : ChartElement
    {
        public MarkerKind Kind { get; set; } = MarkerKind.Circle;
        public int Size { get; set; } = 10;
        public Color Color { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public bool BorderVisible { get; set; } = true;
        public PolygonFillStyle FillStyle { get; } = new PolygonFillStyle();
    }
}
