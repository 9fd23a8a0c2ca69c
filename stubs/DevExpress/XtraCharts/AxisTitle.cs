// Stand-in for DevExpress AxisTitle: only the members this code calls.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class AxisTitle : Title
    {
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;
    }
}
