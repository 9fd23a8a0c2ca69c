// Stand-in for DevExpress Shadow: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class Shadow : ChartElement
    {
        public Color Color { get; set; } = Color.Empty;
        public int Size { get; set; } = 2;
        public bool Visible { get; set; }
    }
}
