// Stand-in for DevExpress MapPointer: only the members this code calls.
using System.Drawing;
using DevExpress.Map;

namespace DevExpress.XtraMap
{
    public class MapPointer : MapItem
    {
        public CoordPoint Location { get; set; } = new GeoPoint();
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string Text { get; set; } = "";
        public TextAlignment TextAlignment { get; set; } = TextAlignment.MiddleRight;
    }
}
