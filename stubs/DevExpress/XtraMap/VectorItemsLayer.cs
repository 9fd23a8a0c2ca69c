// Stand-in for DevExpress VectorItemsLayer: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class VectorItemsLayer : MapItemsLayerBase
    {
        MapItemStorage data;
        public MapItemStorage Data { get => data; set { data = value; if (value != null) value.Layer = this; } }
        public MapColorizer Colorizer { get; set; }
        public string ShapeTitlesPattern { get; set; } = "";
        public VisibilityMode ShapeTitlesVisibility { get; set; } = VisibilityMode.Auto;
    }
}
