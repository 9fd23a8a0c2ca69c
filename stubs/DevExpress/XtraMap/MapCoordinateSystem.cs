// Stand-in for DevExpress MapCoordinateSystem: only the members this code calls.
using DevExpress.Map;

namespace DevExpress.XtraMap
{
    public class MapCoordinateSystem
    {
        internal virtual CoordPoint CreatePoint(double x, double y) => new GeoPoint(y, x);
    }
}
