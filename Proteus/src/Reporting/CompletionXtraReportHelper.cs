using System.Drawing;
using System.Linq;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using Proteus.Tools;

namespace Proteus.Reporting
{
    /// <summary>
    /// Builds completion reports: the preview of a completion control's matrix, and a report built
    /// from a saved completion report layout. A preview keeps its control so the report can be
    /// rebuilt when the header or footer changes.
    /// </summary>
    public class CompletionXtraReportHelper
    {
        public CompletionControl CompletionControl { get; private set; }

        public static void ShowPreview(CompletionControl pCompletionControl, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            CompletionXtraReportHelper vHelper = new CompletionXtraReportHelper();
            vHelper.DoShowPreview(pCompletionControl, pGenerateReportHeaderFooter, pReportHeaderFooter, pActiveFilterStringList, pTitle, pFilter);
        }

        public void DoShowPreview(CompletionControl pCompletionControl, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            CompletionControl = pCompletionControl;
            // Null when the title dialog is cancelled.
            PSXtraReport vReport = CompletionControl.CreateReport(pCompletionControl, pGenerateReportHeaderFooter, pReportHeaderFooter, pTitle, pFilter, pCompletionControl.Workspace.Title);
            if (vReport != null)
                ShowPreview(vReport);
        }

        private void ShowPreview(PSXtraReport pReport)
        {
            PSReportPrintTool vReportPrintTool = new PSReportPrintTool(pReport, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
            vReportPrintTool.ReportHeaderFooterChanged += vReportPrintTool_ReportHeaderFooterChanged;
            PowerpointExportHelper vPowerpointExportHelper = new PowerpointExportHelper(vReportPrintTool);
            vPowerpointExportHelper.RegisterExportToPowerpoint();
            vPowerpointExportHelper.RegisterSendToPowerepoint();
            vReportPrintTool.ShowPreview();
        }

        /// <summary>
        /// Closes the preview and shows the report built again from the same control with the new
        /// header and footer, keeping its title and filter.
        /// </summary>
        private void vReportPrintTool_ReportHeaderFooterChanged(object sender, ReportHeaderFooterChangedEventArgs e)
        {
            PSReportPrintTool vReportPrintTool = (PSReportPrintTool)sender;
            vReportPrintTool.ClosePreview();
            PSXtraReport vOld = (PSXtraReport)vReportPrintTool.Report;
            PSXtraReport vReport = CompletionControl.CreateReport(CompletionControl, e.GenerateReportHeaderFooter, e.ReportHeaderFooter, vOld.Title, vOld.Filter, CompletionControl.Workspace.Title);
            if (vReport != null)
                ShowPreview(vReport);
        }

        /// <summary>
        /// Builds the matrix of the layout's completion report (found by data set index and caption)
        /// over the settings' time range, in the layout's time unit, with the rows that pass the
        /// parent filter, and returns it as a report ready for output.
        /// </summary>
        public static PSXtraReport CreateReport(CompletionReportLayout pCompletionReportLayout, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, Workspace pWorkspace,
            ProteusReportSettings pProteusReportSettings, PDSTableList pPDSTableList, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pParentFilter, string pFilter,
            BlankColumnsAction pBlankColumnsAction, int pPDSTableIndex)
        {
            CompletionControl vCompletionControl = new CompletionControl(true);
            QSCompletionReportList vReports = new QSCompletionReportList(pWorkspace, pPDSTableList, pPDSTableIndex);
            vReports.BuildReport(vCompletionControl, pPDSTableIndex, pCompletionReportLayout.CompletionReportCaption, pProteusReportSettings.TimeRangeStart, pProteusReportSettings.TimeRangeEnd,
                pCompletionReportLayout.TimeUnitFormat, pParentFilter, pBlankColumnsAction);

            Image[] vImages = Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray();
            CompletionXtraReport vReport = new CompletionXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pFilter, vImages, pWorkspace.Title);
            vReport.AddGridControl(vCompletionControl.GridControl);
            vReport.Tag = pActiveFilterStringList;
            vReport.Title = pTitle;
            vReport.CreateDocuments(false);
            return vReport;
        }
    }
}
