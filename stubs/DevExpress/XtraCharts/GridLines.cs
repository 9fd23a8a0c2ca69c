// Stand-in for DevExpress GridLines: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class GridLines : ChartElement
    {
        public bool Visible { get; set; }
        public bool MinorVisible { get; set; }
        public Color Color { get; set; } = Color.Empty;
        public LineStyle LineStyle { get; } = new LineStyle();
    }
}
