// Stand-in for DevExpress ArcScaleBackgroundLayerComponent: only the members this code calls.
namespace DevExpress.XtraGauges.Win.Gauges.Circular
{
    public class ArcScaleBackgroundLayerComponent
    {
        public string Name { get; set; } = "";
        public int ZOrder { get; set; }
    }
}
