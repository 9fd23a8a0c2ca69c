// Stand-in for DevExpress IGauge: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraGauges.Base
{
    public interface IGauge
    {
        string Name { get; set; }
        Rectangle Bounds { get; set; }
    }
}
