// Stand-in for DevExpress ChartDesigner: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraCharts.Designer
{
    public class ChartDesigner { }
}
