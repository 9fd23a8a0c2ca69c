/*
 * Lays out the detail band with an optional chart above an optional pivot grid. AddChartControl
 * copies a chart's settings into a new report chart sized to a share of the printable height.
 * AddGridControl wraps a pivot grid in a printable container that sits under the chart when there
 * is one. Either may be added first, because adding the chart later moves an existing grid down to
 * the chart's bottom edge. The Remove methods take a control out of the band and clear its Show
 * flag.
 */
using System.Drawing;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.UI;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus.Reporting
{
    /// <summary>
    /// Prints a pivot grid and its chart: the chart on top over GraphGridPercent of the printable
    /// height, the grid below it. Keeps the layout item and the table list, so the report can be
    /// built again when its header or footer changes.
    /// </summary>
    public class PivotXtraReport : BaseXtraReport
    {
        private XRChart cXRChart;
        private PrintableComponentContainer gGridContainer;

        public PivotLayoutItem PivotLayoutItem { get; private set; }
        public PDSTableList PDSTableList { get; private set; }
        public bool ShowPivotgrid { get; private set; }
        public bool ShowPivotGraph { get; private set; }

        public PivotXtraReport(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, string pTitle, string pFilter, Image[] pImages,
            PivotLayoutItem pPivotLayoutItem, PDSTableList pPDSTableList, string pLogSource)
            : base(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pFilter, pImages, pLogSource)
        {
            PivotLayoutItem = pPivotLayoutItem;
            PDSTableList = pPDSTableList;
            CreateHeaderFooter(false);
        }

        /// <summary>
        /// Page width less the left and right margins; the chart and the grid both span this full
        /// width.
        /// </summary>
        private float PrintableWidth { get { return PageWidth - Margins.Left - Margins.Right; } }

        public void AddGridControl(PivotGridControl pPivotGridControl)
        {
            gGridContainer = new PrintableComponentContainer();
            gGridContainer.Name = "gPivotGridContainer";
            gGridContainer.PrintableComponent = pPivotGridControl;
            // The grid container starts 25 units tall, at the chart's bottom edge, or at the band
            // top when there is no chart.
            gGridContainer.BoundsF = new RectangleF(0, cXRChart == null ? 0 : cXRChart.BottomF, PrintableWidth, 25);
            DetailBand.Controls.Add(gGridContainer);
            ShowPivotgrid = true;
        }

        public void RemoveGrid()
        {
            if (gGridContainer != null) DetailBand.Controls.Remove(gGridContainer);
            ShowPivotgrid = false;
        }

        public void AddChartControl(ChartControl pChartControl)
        {
            cXRChart = new XRChart();
            cXRChart.Name = "cPivotXRChart";
            ((IChartContainer)cXRChart).Chart.Assign(((IChartContainer)pChartControl).Chart);
            // Height is the printable height times GraphGridPercent. For example, a page 1100 high
            // with margins of 100 at top and bottom and a percent of 0.4 gives 900 * 0.4 = 360.
            cXRChart.BoundsF = new RectangleF(0, 0, PrintableWidth, (PageHeight - Margins.Top - Margins.Bottom) * GraphGridPercent);
            DetailBand.Controls.Add(cXRChart);
            // The grid goes below the chart.
            if (gGridContainer != null) gGridContainer.TopF = cXRChart.BottomF;
            ShowPivotGraph = true;
        }

        public void RemoveGraph()
        {
            // The field keeps its reference after removal, so a grid added later still takes the
            // removed chart's bottom edge as its top.
            if (cXRChart != null) DetailBand.Controls.Remove(cXRChart);
            ShowPivotGraph = false;
        }
    }
}
