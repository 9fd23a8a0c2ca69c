// Stand-in for DevExpress SeriesViewBase: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class SeriesViewBase : ChartElement
    {
        internal ViewType viewType = ViewType.Bar;
        public Color Color { get; set; } = Color.Empty;
        internal virtual SeriesLabelBase CreateLabel() => null;
    }
}
