// Stand-in for DevExpress MapPolyline: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MapPolyline : MapShape { }
}
