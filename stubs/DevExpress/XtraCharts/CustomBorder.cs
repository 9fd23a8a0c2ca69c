// Stand-in for DevExpress CustomBorder: only the members this code calls.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class CustomBorder : ChartElement
    {
        public Color Color { get; set; } = Color.Empty;
        public int Thickness { get; set; } = 1;
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
    }
}
