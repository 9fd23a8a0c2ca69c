// Stand-in for DevExpress ArcScaleComponent: only the members this code calls.
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Model;

namespace DevExpress.XtraGauges.Win.Gauges.Circular
{
    public class ArcScaleComponent : BaseBindableComponent
    {
        public PointF2D Center { get; set; }
        public float Value { get; set; }
    }
}
