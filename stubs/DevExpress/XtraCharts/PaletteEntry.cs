// Stand-in for DevExpress PaletteEntry: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class PaletteEntry : ChartElement
    {
        public PaletteEntry(Color color) { Color = color; }
        public Color Color { get; set; }
        public Color Color2 { get; set; } = Color.Empty;
    }
}
