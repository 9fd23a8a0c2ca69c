// Stand-in for DevExpress PolygonFillStyle: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class PolygonFillStyle : FillStyle2D
    {
        internal override FillOptionsBase CreateGradientOptions() => new PolygonGradientFillOptions();
    }
}
