// Stand-in for DevExpress ArcScaleEffectLayerComponent: only the members this code calls.
namespace DevExpress.XtraGauges.Win.Gauges.Circular
{
    public class ArcScaleEffectLayerComponent
    {
        public string Name { get; set; } = "";
        public int ZOrder { get; set; }
    }
}
