// Stand-in for DevExpress CartesianMapCoordinateSystem: only the members this code calls.
using DevExpress.Map;

namespace DevExpress.XtraMap
{
    public class CartesianMapCoordinateSystem : MapCoordinateSystem
    {
        internal override CoordPoint CreatePoint(double x, double y) => new CartesianPoint(x, y);
    }
}
