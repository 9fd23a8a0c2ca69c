// Stand-in for DevExpress MapColorizer: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MapColorizer { }
}
