// Stand-in for DevExpress MiniMapImageTilesLayer: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MiniMapImageTilesLayer : MiniMapLayerBase
    {
        public MapDataProviderBase DataProvider { get; set; }
    }
}
