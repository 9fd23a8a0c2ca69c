// Stand-in for DevExpress MapItem: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraMap
{
    public class MapItem
    {
        internal MapItemStorage Storage;
        public MapItemAttributeCollection Attributes { get; } = new MapItemAttributeCollection();
        public MapItemsLayerBase Layer => Storage?.Layer;
        public Color Fill { get; set; } = Color.Empty;
        public Color Stroke { get; set; } = Color.Empty;
        public int StrokeWidth { get; set; } = 1;
        public bool IsHitTestVisible { get; set; } = true;
        public bool Visible { get; set; } = true;
    }
}
