// Stand-in for DevExpress ChartTitleDockStyle: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum ChartTitleDockStyle { Top, Bottom, Left, Right }
}
