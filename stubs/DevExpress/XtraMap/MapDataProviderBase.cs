// Stand-in for DevExpress MapDataProviderBase: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MapDataProviderBase { }
}
