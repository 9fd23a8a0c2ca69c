// Stand-in for DevExpress AxisLabel: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class AxisLabel : ChartElement
    {
        public int Angle { get; set; }
        public Font Font { get; set; } = new Font("Tahoma", 8F);
        public Color TextColor { get; set; } = Color.Empty;
        public string TextPattern { get; set; } = "";
        public bool Visible { get; set; } = true;
        public NumericOptions NumericOptions { get; } = new NumericOptions();
    }
}
