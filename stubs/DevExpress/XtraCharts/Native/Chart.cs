// Stand-in for DevExpress Chart: only the members this code calls.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraCharts.Native
{
    /// <summary>The state of a chart container: series, template, diagram, legend, titles, data source.</summary>
    public class Chart
    {
        Diagram diagram;
        public Chart(IChartContainer container) { Container = container; Series = new SeriesCollection(this); }
        public IChartContainer Container { get; }
        public SeriesCollection Series { get; }
        public SeriesBase SeriesTemplate { get; private set; } = new SeriesBase();
        public Legend Legend { get; private set; } = new Legend();
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public AnnotationRepository AnnotationRepository { get; } = new AnnotationRepository();
        public object DataSource { get; set; }
        /// <summary>Set, or made to fit the first view (Gantt or XY) when first asked for.</summary>
        public Diagram Diagram
        {
            get
            {
                if (diagram == null)
                {
                    SeriesViewBase view = Series.FirstOrDefault()?.View ?? SeriesTemplate.View;
                    if (view is GanttSeriesView) Diagram = new GanttDiagram();
                    else if (view is XYDiagram2DSeriesViewBase) Diagram = new XYDiagram();
                }
                return diagram;
            }
            set { diagram = value; if (value != null) value.Chart = this; }
        }
        internal Rectangle Bounds => Container is Control control ? control.ClientRectangle : Rectangle.Empty;

        /// <summary>Takes over another chart's state: copies of its series, its diagram, legend and titles.</summary>
        public void Assign(Chart chart)
        {
            Series.Clear();
            foreach (Series s in chart.Series) Series.Add((Series)s.Clone());
            SeriesTemplate = chart.SeriesTemplate;
            Legend = chart.Legend;
            Titles.Clear();
            foreach (ChartTitle t in chart.Titles) Titles.Add(t);
            DataSource = chart.DataSource;
            Diagram = (Diagram)chart.diagram?.Clone();
        }
    }
}
