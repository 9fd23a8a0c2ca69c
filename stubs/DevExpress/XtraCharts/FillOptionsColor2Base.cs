// Stand-in for DevExpress FillOptionsColor2Base: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class FillOptionsColor2Base : FillOptionsBase
    {
        public Color Color2 { get; set; } = Color.Empty;
        public override void Assign(ChartElement obj) { if (obj is FillOptionsColor2Base o) Color2 = o.Color2; }
    }
}
