// Stand-in for DevExpress GeoMapCoordinateSystem: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class GeoMapCoordinateSystem : MapCoordinateSystem { }
}
