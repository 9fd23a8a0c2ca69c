// Stand-in for DevExpress DrawingPlaceholder: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraCharts.Drawing
{
    public static class DrawingPlaceholder { }
}
