// Stand-in for DevExpress ConstantLineTitleAlignment: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum ConstantLineTitleAlignment { Near, Far }
}
