// Stand-in for DevExpress GaugeCollection: only the members this code calls.
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Core.Base;

namespace DevExpress.XtraGauges.Win
{
    public class GaugeCollection : BaseChangeableList<IGauge> { }
}
