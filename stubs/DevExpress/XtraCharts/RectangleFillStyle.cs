// Stand-in for DevExpress RectangleFillStyle: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class RectangleFillStyle : FillStyle2D { }
}
