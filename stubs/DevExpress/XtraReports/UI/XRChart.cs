// Stand-in for DevExpress XRChart: only the members this code calls.
using System;
using System.Drawing;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    // Keeps its chart (series, diagram, legend) as the chart control does; it prints as an image of a chart control of its
    // size drawing that chart, whose CustomDrawSeriesPoint and CustomPaint it raises as its own.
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
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) => new ImageBrick(this);
        protected override void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps)
        {
            base.PutStateToBrick(brick, ps);
            float k = 96f / (RootReport?.Dpi ?? 100f);
            using (var control = new ChartControl { Size = new Size(Math.Max(1, (int)(WidthF * k)), Math.Max(1, (int)(HeightF * k))) })
            {
                ((IChartContainer)control).Chart.Assign(chart);
                control.CustomDrawSeriesPoint += (s, e) => CustomDrawSeriesPoint?.Invoke(this, e);
                control.CustomPaint += (s, e) => CustomPaint?.Invoke(this, e);
                var bmp = new Bitmap(control.Width, control.Height);
                // Meanwhile its own diagram (the one CustomPaint handlers read) maps values onto the drawn chart.
                chart.Drawn = control.ClientRectangle;
                control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
                chart.Drawn = Rectangle.Empty;
                ((ImageBrick)brick).Image = bmp;
            }
        }
    }
}
