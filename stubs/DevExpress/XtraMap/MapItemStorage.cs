// Stand-in for DevExpress MapItemStorage: only the members this code calls.
namespace DevExpress.XtraMap
{
    /// <summary>Keeps the map items of a vector layer.</summary>
    public class MapItemStorage
    {
        public MapItemStorage() { Items = new MapItemCollection(this); }
        internal MapItemsLayerBase Layer;
        public MapItemCollection Items { get; }
    }
}
