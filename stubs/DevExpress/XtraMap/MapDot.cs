// Stand-in for DevExpress MapDot: only the members this code calls.
using DevExpress.Map;

namespace DevExpress.XtraMap
{
    public class MapDot : MapItem
    {
        public CoordPoint Location { get; set; } = new GeoPoint();
        public int Size { get; set; } = 5;
        public MapDotShapeKind ShapeKind { get; set; }
        public MapItemTitleOptions TitleOptions { get; } = new MapItemTitleOptions();
        public string ToolTipPattern { get; set; } = "";
    }
}
