// Stand-in for DevExpress StateIndicatorGauge: only the members this code calls.
using System.Drawing;
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Core.Base;

namespace DevExpress.XtraGauges.Win.Gauges.State
{
    public class StateIndicatorGauge : IGauge
    {
        public string Name { get; set; } = "";
        public Rectangle Bounds { get; set; }
        public BaseChangeableList<StateIndicatorComponent> Indicators { get; } = new BaseChangeableList<StateIndicatorComponent>();
    }
}
