// Stand-in for DevExpress ChartTitleCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class ChartTitleCollection : ChartCollectionBase<ChartTitle> { }
}
