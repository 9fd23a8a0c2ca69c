// Stand-in for DevExpress FillStyle2D: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class FillStyle2D : FillStyleBase { }
}
