// Stand-in for DevExpress DrawOptions: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class DrawOptions : ChartElement
    {
        public Color Color { get; set; } = Color.Empty;
    }
}
