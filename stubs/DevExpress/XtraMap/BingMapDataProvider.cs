// Stand-in for DevExpress BingMapDataProvider: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class BingMapDataProvider : MapDataProviderBase
    {
        public string BingKey { get; set; } = "";
        public BingMapKind Kind { get; set; } = BingMapKind.Hybrid;
    }
}
