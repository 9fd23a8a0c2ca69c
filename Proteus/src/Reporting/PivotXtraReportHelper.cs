/*
 * Builds pivot reports from a saved pivot layout and shows them in a print preview. DoShowPreview
 * snapshots a live PivotChartControl into a PivotLayoutItem and passes it to DoCreateReport.
 * DoCreateReport creates a fresh PivotChartControl over the table the layout picks, loads the
 * layout, places the grid and/or chart in a PivotXtraReport and generates its pages. CreateReport
 * reaches the same DoCreateReport for callers who want the report without a preview. When the user
 * changes the header or footer, the handler closes the preview and rebuilds the report from values
 * stored on the old report.
 */
using System.Linq;
using DevExpress.XtraCharts;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using System.Data;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.Preview;
using BRAVEBEX.Proteus.Configuration;
using DevExpress.XtraPrinting;

namespace Proteus.Reporting
{
    /// <summary>
    /// <para>Work is being performed in this class to mimic the work being performed in the PivotChartControl class. </para>
    /// </summary>
    public class PivotXtraReportHelper
    {
        /// <summary>
        /// Use this little method to run the report.
        /// </summary>
        public static void ShowPreview(PivotChartControl pPivotChartControl, bool pGenerateReportHeaderFooter,
            ReportHeaderFooter pReportHeaderFooter,
            ProteusReportSettings pProteusReportSettings, string pTitle, string pFilter, string pReadableFilter, bool pIncludeGrid, bool pIncludeChart, string pLogSource)
        {
            // Creates an instance because the preview's change handler is an instance method.
            PivotXtraReportHelper vPivotXtraReportHelper = new PivotXtraReportHelper();
            vPivotXtraReportHelper.DoShowPreview(pPivotChartControl, pGenerateReportHeaderFooter, pReportHeaderFooter,
                pProteusReportSettings, pTitle, pFilter, pReadableFilter, pIncludeGrid, pIncludeChart, pLogSource);
        }

        public static PSXtraReport CreateReport(PivotLayoutItem pPivotLayoutItem, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, Workspace pWorkspace, ProteusReportSettings pProteusReportSettings, PDSTableList pPDSTableList, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter, string pReadableFilter, bool pIncludeGrid, bool pIncludeChart, string pLogSource)
        {
            PivotChartControl vPivotChartControl = new PivotChartControl();
            vPivotChartControl.Init(pPDSTableList, pActiveFilterStringList, null);
            PivotXtraReportHelper vPivotXtraReportHelper = new PivotXtraReportHelper();
            // Returns the report with its documents already generated; no preview is opened.
            return vPivotXtraReportHelper.DoCreateReport(pPivotLayoutItem, pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pPDSTableList, pTitle, pFilter, pReadableFilter, pIncludeGrid, pIncludeChart, pLogSource);
        }

        public void DoShowPreview(PivotChartControl pPivotChartControl, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, string pTitle, string pFilter, string pReadableFilter, bool pIncludeGrid, bool pIncludeChart, string pLogSource)
        {
            PivotLayoutItem vPivotLayoutItem = new PivotLayoutItem(); 
            // The report is built from this layout snapshot and a new control, so later changes to
            // the on-screen pivot do not alter it.
            pPivotChartControl.SaveLayout(vPivotLayoutItem);

            PivotXtraReport vPivotXtraReport = DoCreateReport(vPivotLayoutItem, pGenerateReportHeaderFooter, pReportHeaderFooter,
                pProteusReportSettings, pPivotChartControl.PDSTableList, pTitle, pFilter, pReadableFilter, pIncludeGrid, pIncludeChart,
                pLogSource);
            PSReportPrintTool vReportPrintTool = new PSReportPrintTool(vPivotXtraReport, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());

            // Preview page grid and scale-to-width both come from the built report's settings.
            vReportPrintTool.PreviewForm.PrintControl.SetPageView(vPivotXtraReport.ProteusReportSettings.PreviewColumns, vPivotXtraReport.ProteusReportSettings.PreviewRows);

            if (vPivotXtraReport.ProteusReportSettings.ScaleToPageWidth)
                vReportPrintTool.PrintingSystem.Document.AutoFitToPagesWidth = 1;

            vReportPrintTool.ReportHeaderFooterChanged += new ReportHeaderFooterChangedEventArgsEventHandler(vReportPrintTool_ReportHeaderFooterChanged);
            vReportPrintTool.ShowPreview();
        }

        public PivotXtraReport DoCreateReport(PivotLayoutItem pPivotLayoutItem,bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, PDSTableList pPDSTableList, string pTitle, string pFilter, string pReadableFilter, bool pIncludeGrid, bool pIncludeChart, string pLogSource)
        {
            // DataSetIndex in the layout picks which table in the list feeds the pivot.
            PDSTable vPDSTable = pPDSTableList.GetPDSTableByIndex(pPivotLayoutItem.DataSetIndex);
            UserDataList vUserDataList = new UserDataList();
            PivotChartControl vPivotChartControl = new PivotChartControl();
            // Rows are filtered by pFilter with an empty sort string before the layout's field
            // arrangement is loaded.
            vPivotChartControl.PivotGridControl.DataSource = vPDSTable.GetFilteredAndSortedDataView(pFilter, "");
            vPivotChartControl.LoadLayout(pPivotLayoutItem);

            Image[] vImages = Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray();

            // The layout item and table list are passed to the report; the header/footer handler
            // later reads its PivotLayoutItem and PDSTableList back to rebuild it.
            PivotXtraReport vPivotXtraReport = new PivotXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, 
                pProteusReportSettings, pTitle, pFilter,
                vImages, pPivotLayoutItem, pPDSTableList, pLogSource);
            // A false flag calls RemoveGrid or RemoveGraph instead of adding that part, so with
            // both flags false neither is added.
            if (pIncludeGrid)
                vPivotXtraReport.AddGridControl(vPivotChartControl.PivotGridControl); else vPivotXtraReport.RemoveGrid();
            if (pIncludeChart)
                vPivotXtraReport.AddChartControl(vPivotChartControl.ChartControl); else vPivotXtraReport.RemoveGraph();
            vPivotXtraReport.Title = pTitle;
            // Pages are generated here, so callers receive a report ready to hand to a print tool.
            vPivotXtraReport.CreateDocuments(false);
            return vPivotXtraReport;
        }

        /// <summary>
        /// Needs no state on the helper: everything required for the rebuild comes from the report
        /// of the closed preview.
        /// </summary>
        void vReportPrintTool_ReportHeaderFooterChanged(object sender, ReportHeaderFooterChangedEventArgs e)
        {
            PSReportPrintTool vReportPrintTool = (PSReportPrintTool)sender;
            vReportPrintTool.ClosePreview();

            // These defaults apply when the closed report is not a PivotXtraReport: "No Name", an
            // empty filter, and grid and chart both shown.
            string vTitle = "No Name";
            string vFilter = "";
            ProteusReportSettings vReportSettings = null;
            PDSTableList vPDSTableList = null;
            bool vShowPivotgrid = true;
            bool vShowPivotGraph = true;
            PivotLayoutItem vPivotLayoutItem = null;
            if (vReportPrintTool.Report is PivotXtraReport)
            {
                vTitle = ((PivotXtraReport)vReportPrintTool.Report).Title;
                vFilter = ((PivotXtraReport)vReportPrintTool.Report).Filter;
                vReportSettings = ((PivotXtraReport)vReportPrintTool.Report).ProteusReportSettings;
                vPivotLayoutItem = ((PivotXtraReport) vReportPrintTool.Report).PivotLayoutItem;
                vPDSTableList = ((PivotXtraReport)vReportPrintTool.Report).PDSTableList;
                vShowPivotgrid = ((PivotXtraReport)vReportPrintTool.Report).ShowPivotgrid;
                vShowPivotGraph = ((PivotXtraReport)vReportPrintTool.Report).ShowPivotGraph;
            }
            // The stored filter serves as both the filter and the readable filter, and the log
            // source is empty.
            PSXtraReport vPivotXtraReport = DoCreateReport(vPivotLayoutItem, e.GenerateReportHeaderFooter, e.ReportHeaderFooter,
                vReportSettings, vPDSTableList, vTitle, vFilter, vFilter, vShowPivotgrid, vShowPivotGraph, "");
            vReportPrintTool = new PSReportPrintTool(vPivotXtraReport, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
            // Re-subscribing lets each further header/footer change repeat this rebuild.
            vReportPrintTool.ReportHeaderFooterChanged += new ReportHeaderFooterChangedEventArgsEventHandler(vReportPrintTool_ReportHeaderFooterChanged);
            vReportPrintTool.ShowPreview();
        }
    }
}
