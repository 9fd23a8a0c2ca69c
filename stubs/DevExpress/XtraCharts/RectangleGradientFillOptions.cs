// Stand-in for DevExpress RectangleGradientFillOptions: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class RectangleGradientFillOptions : FillOptionsColor2Base
    {
        public RectangleGradientMode GradientMode { get; set; }
        public override void Assign(ChartElement obj) { base.Assign(obj); if (obj is RectangleGradientFillOptions o) GradientMode = o.GradientMode; }
    }
}
