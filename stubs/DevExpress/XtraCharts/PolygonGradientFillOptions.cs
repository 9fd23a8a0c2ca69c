// Stand-in for DevExpress PolygonGradientFillOptions: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class PolygonGradientFillOptions : FillOptionsColor2Base { }
}
