// Stand-in for DevExpress XYDiagramPaneBase: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class XYDiagramPaneBase : ChartElementNamed
    {
        public Shadow Shadow { get; } = new Shadow();
        public int SizeInPixels { get; set; } = 100;
    }
}
