// Stand-in for DevExpress BarDrawOptions: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class BarDrawOptions : DrawOptions
    {
        public CustomBorder Border { get; } = new CustomBorder();
        public FillStyle2D FillStyle { get; } = new RectangleFillStyle();
        public Shadow Shadow { get; } = new Shadow();
    }
}
