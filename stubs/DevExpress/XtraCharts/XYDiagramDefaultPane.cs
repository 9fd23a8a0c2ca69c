// Stand-in for DevExpress XYDiagramDefaultPane: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class XYDiagramDefaultPane : XYDiagramPaneBase { }
}
