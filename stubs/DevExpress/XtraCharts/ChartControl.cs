// Stand-in for DevExpress ChartControl: only the members this code calls.
using System;
using System.ComponentModel;
using System.Drawing;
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
    /// A chart that keeps its series, diagram, legend and titles and draws nothing of its own
    /// (CustomPaint handlers still paint on it). Its state lives in a Native.Chart so that
    /// another chart container can take it over with Chart.Assign.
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

        /// <summary>Bound series build their points again from their data on next use.</summary>
        public void RefreshData() { foreach (Series s in Series) s.dirty = true; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            CustomPaint?.Invoke(this, new CustomPaintEventArgs(e.Graphics, ClientRectangle));
        }

        public ChartHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        public ChartHitInfo CalcHitInfo(Point point) =>
            new ChartHitInfo(point, ClientRectangle.Contains(point), Diagram is XYDiagram2D d && !d.PointToDiagram(point).IsEmpty);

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
