// Stand-in for DevExpress ArcScaleNeedleComponent: only the members this code calls.
namespace DevExpress.XtraGauges.Win.Gauges.Circular
{
    public class ArcScaleNeedleComponent
    {
        public string Name { get; set; } = "";
        public int ZOrder { get; set; }
    }
}
