using System.ComponentModel;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    /// <summary>
    /// A marker drawn in the Gantt beside the bars of a data set. The values are text that may hold
    /// field names in curly brackets; they are formatted per row when drawn.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class GanttMarker
    {
        [XmlAttribute, PropertyOrder(0)] public string Caption { get; set; }
        [XmlAttribute, PropertyOrder(1)] public string DateField1 { get; set; }
        [XmlAttribute, PropertyOrder(2)] public string DateField2 { get; set; }
        [XmlAttribute, PropertyOrder(3)] public string Kind { get; set; }
        [XmlAttribute, PropertyOrder(4)] public string Size { get; set; }
        [XmlAttribute, PropertyOrder(5)] public string Color { get; set; }
        [XmlAttribute, PropertyOrder(6)] public string Color2 { get; set; }
        [XmlAttribute, PropertyOrder(7)] public string FillMode { get; set; }
        [XmlAttribute, PropertyOrder(8)] public string GradientMode { get; set; }
        [XmlAttribute, PropertyOrder(9)] public string BorderColor { get; set; }
        [XmlAttribute, PropertyOrder(10)] public string BorderWidth { get; set; }
        [XmlAttribute, PropertyOrder(11)] public string ShadowColor { get; set; }
        [XmlAttribute, PropertyOrder(12)] public string ShadowWidth { get; set; }
        [XmlAttribute, PropertyOrder(13)] public string ToolTipFormatString { get; set; }
        /// <summary>The index of the data table the marker is drawn for; set when drawing.</summary>
        [XmlIgnore, Browsable(false)] public int Index { get; set; }
        public override string ToString() { return Caption; }
    }
}
