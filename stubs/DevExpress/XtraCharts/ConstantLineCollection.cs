// Stand-in for DevExpress ConstantLineCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class ConstantLineCollection : NamedChartCollection<ConstantLine> { }
}
