// Stand-in for DevExpress HatchFillOptions: only the members this code calls.
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts
{
    public class HatchFillOptions : FillOptionsColor2Base
    {
        public HatchStyle HatchStyle { get; set; } = HatchStyle.BackwardDiagonal;
        public override void Assign(ChartElement obj) { base.Assign(obj); if (obj is HatchFillOptions o) HatchStyle = o.HatchStyle; }
    }
}
