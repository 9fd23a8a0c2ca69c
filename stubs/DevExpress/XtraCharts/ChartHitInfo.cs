// Stand-in for DevExpress ChartHitInfo: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>What lies under a point of the chart: the chart, its diagram area and the series point drawn there.</summary>
    public class ChartHitInfo
    {
        public ChartHitInfo(Point hitPoint, bool inChart, bool inDiagram, Series series, SeriesPoint seriesPoint)
        {
            HitPoint = hitPoint; InChart = inChart; InDiagram = inDiagram; Series = series; SeriesPoint = seriesPoint;
        }
        public Point HitPoint { get; }
        public bool InChart { get; }
        public bool InDiagram { get; }
        public bool InAxis => false;
        public bool InSeries => Series != null;
        public bool InSeriesLabel => false;
        public bool InConstantLine => ConstantLine != null;
        public object Series { get; }
        public SeriesPoint SeriesPoint { get; }
        public ConstantLine ConstantLine { get; }
    }
}
