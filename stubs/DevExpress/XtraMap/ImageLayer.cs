// Stand-in for DevExpress ImageLayer: only the members this code calls.
namespace DevExpress.XtraMap
{
    /// <summary>The tile layer; tiles come from a network service, so nothing is loaded.</summary>
    public class ImageLayer : LayerBase
    {
        public MapDataProviderBase DataProvider { get; set; }
        public event ViewportChangedEventHandler ViewportChanged;
        internal void OnViewportChanged(double zoomLevel) => ViewportChanged?.Invoke(this, new ViewportChangedEventArgs(zoomLevel));
    }
}
