// Stand-in for DevExpress OpenStreetMapDataProvider: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class OpenStreetMapDataProvider : MapDataProviderBase { }
}
