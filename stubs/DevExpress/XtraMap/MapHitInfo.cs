// Stand-in for DevExpress MapHitInfo: only the members this code calls.
using System.Drawing;
using System.Linq;

namespace DevExpress.XtraMap
{
    /// <summary>What lies under a point of the map; the stand-in draws no items, so nothing is hit.</summary>
    public class MapHitInfo
    {
        public MapHitInfo(Point point) { HitPoint = point; }
        public Point HitPoint { get; }
        public object[] HitObjects { get; } = new object[0];
        public MapDot MapDot => HitObjects.OfType<MapDot>().FirstOrDefault();
        public MapPolygon MapPolygon => HitObjects.OfType<MapPolygon>().FirstOrDefault();
        public MapPolyline MapPolyline => HitObjects.OfType<MapPolyline>().FirstOrDefault();
        public MapPushpin MapPushpin => HitObjects.OfType<MapPushpin>().FirstOrDefault();
        public bool InMapDot => MapDot != null;
        public bool InMapPolygon => MapPolygon != null;
        public bool InMapPolyline => MapPolyline != null;
        public bool InMapPushpin => MapPushpin != null;
        public bool InMapCustomElement => HitObjects.OfType<MapCustomElement>().Any();
    }
}
