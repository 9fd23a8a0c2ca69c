// Stand-in for DevExpress StateIndicatorComponent: only the members this code calls.
using DevExpress.XtraGauges.Core.Model;

namespace DevExpress.XtraGauges.Win.Gauges.State
{
    public class StateIndicatorComponent : BaseBindableComponent
    {
        public int StateIndex { get; set; }
    }
}
