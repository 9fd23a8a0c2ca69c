// Stand-in for DevExpress GaugeControl: only the members this code calls.
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraGauges.Base;

namespace DevExpress.XtraGauges.Win
{
    /// <summary>Keeps its gauges and their values; draws nothing. Its layout (own XML) holds each gauge's name and bounds.</summary>
    public class GaugeControl : Control
    {
        public GaugeCollection Gauges { get; } = new GaugeCollection();
        public void SaveLayoutToStream(Stream stream) =>
            new XElement("GaugeLayout", Gauges.Select(g => new XElement("Gauge", new XAttribute("Name", g.Name ?? ""), new XAttribute("Bounds", new RectangleConverter().ConvertToInvariantString(g.Bounds))))).Save(stream);
        /// <summary>Gives gauges of the same name the saved bounds; foreign XML is ignored.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            XElement layout = XElement.Load(stream);
            if (layout.Name != "GaugeLayout") return;
            foreach (XElement e in layout.Elements("Gauge"))
            {
                IGauge gauge = Gauges.FirstOrDefault(g => g.Name == (string)e.Attribute("Name"));
                if (gauge != null && new RectangleConverter().ConvertFromInvariantString((string)e.Attribute("Bounds")) is Rectangle bounds) gauge.Bounds = bounds;
            }
        }
    }
}
