// Stand-in for DevExpress MapPolygon: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MapPolygon : MapShape { }
}
