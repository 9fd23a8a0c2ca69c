// Stand-in for DevExpress XRChart: only the members this code calls.
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    // Keeps its chart (series, diagram, legend) as the chart control does; it prints as an empty box.
    public class XRChart : XRControl, IChartContainer
    {
        readonly Chart chart;
        public XRChart() { chart = new Chart(this); }
        Chart IChartContainer.Chart => chart;
        public SeriesCollection Series => chart.Series;
        public Series[] SeriesSerializable { get => chart.Series.ToArray(); set { chart.Series.Clear(); chart.Series.AddRange(value); } }
        public SeriesBase SeriesTemplate => chart.SeriesTemplate;
        public Diagram Diagram { get => chart.Diagram; set => chart.Diagram = value; }
        public Legend Legend => chart.Legend;
        public object DataSource { get => chart.DataSource; set => chart.DataSource = value; }
        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
        public event CustomPaintEventHandler CustomPaint;
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) => new PanelBrick(this);
    }
}
