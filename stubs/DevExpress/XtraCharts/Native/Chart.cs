// Stand-in for DevExpress Chart: only the members this code calls.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid;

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
        /// <summary>Set while a report chart is drawn: the client area of the chart control that draws it.</summary>
        internal Rectangle Drawn;
        internal Rectangle Bounds => Container is Control control ? control.ClientRectangle : Drawn;
        /// <summary>A control container draws its series again (its series, points or data changed).</summary>
        internal void Invalidate() => (Container as Control)?.Invalidate();

        /// <summary>Series made from the template for the cells of the pivot grid that is the DataSource.</summary>
        readonly List<Series> pivotSeries = new List<Series>();
        /// <summary>The visible series the chart shows: its own and those made for a pivot grid.</summary>
        internal IEnumerable<Series> Shown => Series.Concat(pivotSeries).Where(s => s.Visible);
        /// <summary>Bound to a pivot grid, makes one series per series of its cells again (at most MaxAllowedSeriesCount).</summary>
        internal void BindPivot()
        {
            pivotSeries.Clear();
            if (!(DataSource is PivotGridControl pivot)) return;
            foreach (var cells in pivot.ChartCells().GroupBy(c => c.Item1).Take(pivot.OptionsChartDataSource.MaxAllowedSeriesCount))
            {
                Series series = new Series(cells.Key, SeriesViewFactory.GetViewType(SeriesTemplate.View));
                series.Points.AddRange(cells.Select(c => new SeriesPoint(c.Item2, c.Item3)).ToArray());
                pivotSeries.Add(series);
            }
        }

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
