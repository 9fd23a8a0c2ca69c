// Stand-in for DevExpress LinearScaleBackgroundLayerComponent: only the members this code calls.
namespace DevExpress.XtraGauges.Win.Gauges.Linear
{
    public class LinearScaleBackgroundLayerComponent
    {
        public string Name { get; set; } = "";
        public int ZOrder { get; set; }
        public LinearScaleComponent LinearScale { get; set; }
    }
}
