// Stand-in for DevExpress LinearScaleLevelComponent: only the members this code calls.
namespace DevExpress.XtraGauges.Win.Gauges.Linear
{
    public class LinearScaleLevelComponent
    {
        public string Name { get; set; } = "";
        public int ZOrder { get; set; }
        public LinearScaleComponent LinearScale { get; set; }
    }
}
