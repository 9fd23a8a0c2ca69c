using DevExpress.XtraReports.UI;

namespace Garlevan.Reporting.Controls
{
    /// <summary>
    /// The report chart that a PSXtraReport lays out above its grid (the graph of ShowGraph).
    /// </summary>
    public class XRChartGrid : XRChart
    {
    }
}
