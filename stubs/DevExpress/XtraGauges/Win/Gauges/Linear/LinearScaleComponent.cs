// Stand-in for DevExpress LinearScaleComponent: only the members this code calls.
using DevExpress.XtraGauges.Core.Model;

namespace DevExpress.XtraGauges.Win.Gauges.Linear
{
    public class LinearScaleComponent : BaseBindableComponent
    {
        public float Value { get; set; }
    }
}
