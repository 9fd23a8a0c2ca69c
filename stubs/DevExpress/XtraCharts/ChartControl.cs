// Stand-in for DevExpress ChartControl: only the members this code calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// A chart that keeps its series, diagram, legend and titles and draws the series of an XY
    /// diagram plainly on its axes (then CustomPaint handlers paint on it). Its state lives in a
    /// Native.Chart so that another chart container can take it over with Chart.Assign.
    /// </summary>
    public class ChartControl : Control, ISupportInitialize, IChartContainer
    {
        readonly Chart chart;
        public ChartControl() { chart = new Chart(this); }
        Chart IChartContainer.Chart => chart;
        public void BeginInit() { }
        public void EndInit() { }

        public SeriesCollection Series => chart.Series;
        public Series[] SeriesSerializable { get => chart.Series.ToArray(); set { chart.Series.Clear(); chart.Series.AddRange(value); } }
        public SeriesBase SeriesTemplate => chart.SeriesTemplate;
        public Diagram Diagram { get => chart.Diagram; set => chart.Diagram = value; }
        public Legend Legend => chart.Legend;
        public ChartTitleCollection Titles => chart.Titles;
        public AnnotationRepository AnnotationRepository => chart.AnnotationRepository;
        public object DataSource { get => chart.DataSource; set { chart.DataSource = value; RefreshData(); } }
        public PaletteRepository PaletteRepository { get; } = new PaletteRepository();
        public string PaletteName { get; set; } = "Default";
        public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();
        public DefaultBoolean CrosshairEnabled { get; set; } = DefaultBoolean.Default;
        public ChartOptionsPrint OptionsPrint { get; } = new ChartOptionsPrint();
        public ToolTipController ToolTipController { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; } = DefaultBoolean.Default;
        public bool RuntimeHitTesting { get; set; } = true;
        public bool RuntimeSelection { get; set; }
        public ElementSelectionMode SelectionMode { get; set; } = ElementSelectionMode.None;
        public bool CacheToMemory { get; set; }
        public bool RefreshDataOnRepaint { get; set; } = true;
        /// <summary>Designer code sets it to null; the control's own bindings stay.</summary>
        public new ControlBindingsCollection DataBindings { get => base.DataBindings; set { } }

        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
        public event CustomPaintEventHandler CustomPaint;
        public event HotTrackEventHandler ObjectHotTracked;
        public event ChartScrollEventHandler Scroll;

        /// <summary>Bound series build their points again from their data on next use; the chart draws them again.</summary>
        public void RefreshData() { foreach (Series s in Series) s.dirty = true; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Diagram is XYDiagram2D diagram) Draw(e.Graphics, diagram);
            CustomPaint?.Invoke(this, new CustomPaintEventArgs(e.Graphics, ClientRectangle));
        }

        /// <summary>A series point as drawn: a bar's rectangle, or a small square about a line's or marker's place.</summary>
        class Shape { public Series Series; public SeriesPoint Point; public Color Color; public RectangleF Bounds; public bool Bar; }

        /// <summary>
        /// Where the points of the XY series go, in series order, in the series' colour (the view's, else the
        /// palette's) as CustomDrawSeriesPoint leaves it: bars BarWidth of the arguments' spacing wide (bar views
        /// side by side), from zero (or the stack below, for stacked bars) to the value, or from the first value to
        /// the second (range bar and Gantt views); the points of other views as small squares about their place.
        /// </summary>
        List<Shape> Layout(XYDiagram2D diagram)
        {
            List<Shape> shapes = new List<Shape>();
            Axis2D axisX = diagram.ArgumentAxis;
            if (axisX == null) return shapes;
            chart.BindPivot();
            List<Series> series = chart.Shown.Where(s => s.View is XYDiagram2DSeriesViewBase).ToList();
            List<Series> sideBySide = series.Where(s => s.View.viewType == ViewType.Bar).ToList();
            Dictionary<(Axis2D, double, bool), double> stacks = new Dictionary<(Axis2D, double, bool), double>();
            double spacing = axisX.Spacing;
            Palette palette = PaletteRepository[PaletteName];
            foreach (Series s in series)
            {
                Axis2D axisY = diagram.AxisYOf(s);
                Color color = s.View.Color.IsEmpty ? palette[series.IndexOf(s) % palette.Count].Color : s.View.Color;
                BarSeriesView bar = s.View as BarSeriesView;
                foreach (SeriesPoint p in s.Points)
                {
                    double a = axisX.ToInternal(p.ArgumentObject);
                    double[] v = p.RawValues.Select(axisY.ToInternal).ToArray();
                    if (double.IsNaN(a) || v.Length == 0 || v.Any(double.IsNaN)) continue;
                    RectangleF bounds;
                    if (bar == null)
                    {
                        PointF c = diagram.Place(axisX, a, axisY, v[0]);
                        bounds = new RectangleF(c.X - 3, c.Y - 3, 6, 6);
                    }
                    else
                    {
                        double width = bar.BarWidth * spacing, from = 0, to = v[0];
                        if (bar.viewType == ViewType.Bar) { width /= sideBySide.Count; a += (sideBySide.IndexOf(s) - (sideBySide.Count - 1) / 2.0) * width; }
                        else if (bar is StackedBarSeriesView) { stacks.TryGetValue((axisY, a, to < 0), out from); to = stacks[(axisY, a, to < 0)] = from + to; }
                        else if (bar is RangeBarSeriesView && v.Length > 1) { from = v[0]; to = v[1]; }
                        PointF p1 = diagram.Place(axisX, a - width / 2, axisY, from), p2 = diagram.Place(axisX, a + width / 2, axisY, to);
                        bounds = RectangleF.FromLTRB(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
                    }
                    DrawOptions options = s.View is GanttSeriesView ? new GanttDrawOptions() : s.View is RangeBarSeriesView ? new RangeBarDrawOptions() : bar != null ? new BarDrawOptions() : new DrawOptions();
                    options.Color = color;
                    CustomDrawSeriesPoint?.Invoke(this, new CustomDrawSeriesPointEventArgs(s, p, options));
                    shapes.Add(new Shape { Series = s, Point = p, Color = options.Color, Bounds = bounds, Bar = bar != null });
                }
            }
            return shapes;
        }

        /// <summary>With points to show, draws the diagram's frame and, clipped to it, the series (bars as rectangles, points as dots, the other views' points joined by a line), the Gantt task links and the axes' labels.</summary>
        void Draw(Graphics graphics, XYDiagram2D diagram)
        {
            Rectangle plot = diagram.Plot;
            List<Shape> shapes = Layout(diagram);
            if (plot.Width <= 0 || plot.Height <= 0 || shapes.Count == 0) return;
            graphics.DrawRectangle(Pens.Gray, plot);
            GraphicsState state = graphics.Save();
            graphics.SetClip(plot);
            foreach (Shape s in shapes.Where(s => s.Color.A > 0 && (s.Bar || s.Series.View.viewType == ViewType.Point)))
                using (SolidBrush brush = new SolidBrush(s.Color))
                    if (s.Bar) graphics.FillRectangle(brush, s.Bounds); else graphics.FillEllipse(brush, s.Bounds);
            foreach (IGrouping<Series, Shape> line in shapes.Where(s => !s.Bar && s.Series.View.viewType != ViewType.Point).GroupBy(s => s.Series).Where(l => l.Count() > 1))
                using (Pen pen = new Pen(line.First().Color, 2))
                    graphics.DrawLines(pen, line.Select(s => new PointF(s.Bounds.X + 3, s.Bounds.Y + 3)).ToArray());
            DrawLinks(graphics, diagram.IsRotated, shapes.Where(s => s.Color.A > 0).ToList());
            if (!diagram.IsRotated) DrawLabels(graphics, diagram, plot);
            graphics.Restore(state);
        }

        /// <summary>
        /// The task links of Gantt series that show them: each from the bar of its ChildPoint (the predecessor) to the bar of
        /// the point that holds it, from the end and to the end its link type names.
        /// </summary>
        void DrawLinks(Graphics graphics, bool rotated, List<Shape> shapes)
        {
            PointF End(RectangleF b, bool finish) => rotated ? new PointF(finish ? b.Right : b.Left, b.Top + b.Height / 2) : new PointF(b.Left + b.Width / 2, finish ? b.Top : b.Bottom);
            foreach (Shape to in shapes.Where(s => s.Series.View is GanttSeriesView view && view.LinkOptions.Visible))
                foreach (TaskLink link in to.Point.Relations.OfType<TaskLink>())
                {
                    Shape from = shapes.FirstOrDefault(s => s.Point == link.ChildPoint);
                    if (from != null) ((GanttSeriesView)to.Series.View).LinkOptions.Draw(graphics, End(from.Bounds, link.LinkType == TaskLinkType.FinishToStart || link.LinkType == TaskLinkType.FinishToFinish),
                        End(to.Bounds, link.LinkType == TaskLinkType.FinishToFinish || link.LinkType == TaskLinkType.StartToFinish), to.Color);
                }
        }

        /// <summary>
        /// Labels of the axes inside the frame (of visible axes that show labels): along the bottom the argument axis'
        /// custom labels, else its categories, else its visible range in four steps; the value axes' visible range in
        /// four steps, AxisY's on the left and the secondary axes' on the right.
        /// </summary>
        void DrawLabels(Graphics graphics, XYDiagram2D diagram, Rectangle plot)
        {
            Axis2D axisX = diagram.ArgumentAxis;
            string Text(object value) => value is DateTime d ? d.ToShortDateString() : value is double v ? v.ToString("0.##") : Convert.ToString(value);
            IEnumerable<double> Steps(Axis2D axis) => Enumerable.Range(0, 5).Select(i => axis.VisualRange.MinValueInternal + i * (axis.VisualRange.MaxValueInternal - axis.VisualRange.MinValueInternal) / 4);
            bool Shown(Axis2D axis) => axis.Visibility != DefaultBoolean.False && axis.Label.Visible;
            if (Shown(axisX))
            {
                List<string> categories = axisX.CategoryNames;
                var labels = axisX.CustomLabels.Count > 0 ? axisX.CustomLabels.Select(l => new { l.Name, At = axisX.ToInternal(l.AxisValue) })
                    : categories.Count > 0 ? categories.Select((c, i) => new { Name = c, At = (double)i }) : Steps(axisX).Select(a => new { Name = Text(axisX.FromInternal(a)), At = a });
                foreach (var label in labels)
                {
                    float x = diagram.Place(axisX, label.At, diagram.ValueAxis, 0).X, width = graphics.MeasureString(label.Name, axisX.Label.Font).Width;
                    graphics.DrawString(label.Name, axisX.Label.Font, Brushes.Black, Math.Max(plot.Left, Math.Min(x - width / 2, plot.Right - width)), plot.Bottom - axisX.Label.Font.Height - 1);
                }
            }
            foreach (Axis2D axisY in chart.Shown.Select(diagram.AxisYOf).Distinct().Where(Shown))
                foreach (double v in Steps(axisY))
                {
                    string text = Text(axisY.FromInternal(v));
                    float y = diagram.Place(axisX, 0, axisY, v).Y, width = graphics.MeasureString(text, axisY.Label.Font).Width;
                    graphics.DrawString(text, axisY.Label.Font, Brushes.Black, axisY == diagram.ValueAxis ? plot.Left + 2 : plot.Right - width - 2, Math.Max(plot.Top, Math.Min(y - axisY.Label.Font.Height / 2f, plot.Bottom - axisY.Label.Font.Height)));
                }
        }

        public ChartHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        /// <summary>The point drawn topmost under the given one, as Draw lays it out.</summary>
        public ChartHitInfo CalcHitInfo(Point point)
        {
            XYDiagram2D diagram = Diagram as XYDiagram2D;
            bool inDiagram = diagram != null && !diagram.PointToDiagram(point).IsEmpty;
            Shape hit = inDiagram ? Layout(diagram).LastOrDefault(s => s.Color.A > 0 && s.Bounds.Contains(point)) : null;
            return new ChartHitInfo(point, ClientRectangle.Contains(point), inDiagram, hit?.Series, hit?.Point);
        }

        public void ExportToImage(string filePath, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                bitmap.Save(filePath, format);
            }
        }

        /// <summary>Layout in the stand-in's own XML: palette, legend and title texts.</summary>
        public void SaveToStream(Stream stream)
        {
            new XElement("ChartLayout", new XAttribute("PaletteName", PaletteName), new XAttribute("Legend", Legend.Visibility),
                Titles.Select(t => new XElement("Title", t.Text))).Save(stream);
        }
        public void LoadFromStream(Stream stream)
        {
            XElement layout = XElement.Load(stream);
            if (layout.Name != "ChartLayout") return;
            PaletteName = (string)layout.Attribute("PaletteName") ?? PaletteName;
            if (Enum.TryParse((string)layout.Attribute("Legend"), out DefaultBoolean legend)) Legend.Visibility = legend;
            string[] titles = layout.Elements("Title").Select(t => t.Value).ToArray();
            for (int i = 0; i < titles.Length && i < Titles.Count; i++) Titles[i].Text = titles[i];
        }
    }
}
