/*
 * Builds grid-Gantt reports through a GridGanttControl and shows them in a print preview, either
 * from a live GridView or from a PDSTable with its layout, date range and settings. The static
 * ShowPreview and CreateReport methods create a fresh helper for each call and hand off to the
 * instance Do methods. Those methods copy their arguments into properties that can only be set
 * from inside this class, and then export. The ReportHeaderFooterChanged handler later reads those
 * stored properties to rebuild the report. A set GridView selects the grid path; otherwise the
 * table path is used.
 */
using DevExpress.XtraGrid.Views.Grid;
using Proteus.Tools;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Data.Data;
using System;
using System.Linq;

namespace Proteus.Reporting
{
    /// <summary>
    /// One instance serves one report. The event subscription keeps the instance alive for as long
    /// as the print tool holds it, so its stored arguments stay available for a rebuild.
    /// </summary>
    public class GridGanttXtraReportHelper
    {
        /// <summary>
        /// Set only by the GridView overload of DoShowPreview. When it is non-null, the handler
        /// rebuilds the report from the view instead of from PDSTable.
        /// </summary>
        public GridView GridView { get; private set; }

        public GridGanttControl GridGanttControl { get; private set; }

        public PDSTable PDSTable { get; private set; }

        public GridLayout GridLayout { get; private set; }

        /// <summary>
        /// FromDate and ToDate are the date range passed to the table export. They are stored so
        /// that a rebuild reuses the same range.
        /// </summary>
        public DateTime FromDate { get; private set; }

        public DateTime ToDate { get; private set; }

        public bool ExpandAllDetails { get; private set; }

        public bool ExpandGroups { get; private set; }

        /// <summary>
        /// Set only by the table overload of DoShowPreview, because DoCreateReport does not store
        /// it. When it is null, the handler builds settings from the new page settings instead.
        /// </summary>
        public ProteusReportSettings ProteusReportSettings { get; private set; }

        /// <summary>
        /// A new helper per call means two open previews never share stored state.
        /// </summary>
        public static void ShowPreview(GridGanttControl pGridGanttControl, GridView pGridView, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, PrinterPageSettings pPrinterPageSettings, bool pExpandAllDetails, bool pExpandGroups, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            GridGanttXtraReportHelper vHelper = new GridGanttXtraReportHelper();
            vHelper.DoShowPreview(pGridGanttControl, pGridView, pGenerateReportHeaderFooter, pReportHeaderFooter, pPrinterPageSettings, pExpandAllDetails, pExpandGroups, pActiveFilterStringList, pTitle, pFilter);
        }

        public static void ShowPreview(GridGanttControl pGridGanttControl, PDSTable pPDSTable, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, GridLayout pGridLayout, DateTime pFromDate, DateTime pToDate, bool pExpandAllDetails, bool pExpandGroups, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            GridGanttXtraReportHelper vHelper = new GridGanttXtraReportHelper();
            vHelper.DoShowPreview(pGridGanttControl, pPDSTable, pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pGridLayout, pFromDate, pToDate, pExpandAllDetails, pExpandGroups, pActiveFilterStringList, pTitle, pFilter);
        }

        /// <summary>
        /// Grid path: it stores the control, view and expand flags and leaves the table-related
        /// properties at their defaults. The expand flags are stored, but this export call is not
        /// given them.
        /// </summary>
        public void DoShowPreview(GridGanttControl pGridGanttControl, GridView pGridView, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, PrinterPageSettings pPrinterPageSettings, bool pExpandAllDetails, bool pExpandGroups, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            GridGanttControl = pGridGanttControl;
            GridView = pGridView;
            ExpandAllDetails = pExpandAllDetails;
            ExpandGroups = pExpandGroups;
            PSXtraReport vReport = GridGanttControl.ExportToGridGantt(GridView, pGenerateReportHeaderFooter, pReportHeaderFooter, pPrinterPageSettings, pActiveFilterStringList, pTitle, pFilter);
            // The images are fetched from repository storage on every call and converted into an
            // array for the print tool.
            PSReportPrintTool vReportPrintTool = new PSReportPrintTool(vReport, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
            // The handler depends on the properties assigned above, so the subscription comes
            // after they are set.
            vReportPrintTool.ReportHeaderFooterChanged += vReportPrintTool_ReportHeaderFooterChanged;

            // Both Register calls hook PreviewForm.Shown, so they must run before ShowPreview;
            // otherwise the menu entries would not be added.
            PowerpointExportHelper vPowerpointExportHelper = new PowerpointExportHelper(vReportPrintTool);
            vPowerpointExportHelper.RegisterExportToPowerpoint();
            vPowerpointExportHelper.RegisterSendToPowerepoint();
            vReportPrintTool.ShowPreview();
        }

        /// <summary>
        /// Table path: it stores every argument, including the report settings, so the handler can
        /// repeat the same export later.
        /// </summary>
        public void DoShowPreview(GridGanttControl pGridGanttControl, PDSTable pPDSTable, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, GridLayout pGridLayout, DateTime pFromDate, DateTime pToDate, bool pExpandAllDetails, bool pExpandGroups, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            GridGanttControl = pGridGanttControl;
            PDSTable = pPDSTable;
            GridLayout = pGridLayout;
            FromDate = pFromDate;
            ToDate = pToDate;
            ExpandAllDetails = pExpandAllDetails;
            ExpandGroups = pExpandGroups;
            ProteusReportSettings = pProteusReportSettings;

            PSXtraReport vReport = GridGanttControl.ExportToGridGantt(pPDSTable, pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pGridLayout, pFromDate, pToDate, pExpandAllDetails, pExpandGroups, pActiveFilterStringList, pTitle, pFilter);
            PSReportPrintTool vReportPrintTool = new PSReportPrintTool(vReport, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
            vReportPrintTool.ReportHeaderFooterChanged += vReportPrintTool_ReportHeaderFooterChanged;

            PowerpointExportHelper vPowerpointExportHelper = new PowerpointExportHelper(vReportPrintTool);
            vPowerpointExportHelper.RegisterExportToPowerpoint();
            vPowerpointExportHelper.RegisterSendToPowerepoint();
            vReportPrintTool.ShowPreview();
        }

        /// <summary>
        /// Closes the current preview and opens a rebuilt one. The rebuilt report uses the
        /// header/footer and page settings from the event, and keeps the title, filter text and
        /// active filters of the old report.
        /// </summary>
        private void vReportPrintTool_ReportHeaderFooterChanged(object sender, ReportHeaderFooterChangedEventArgs e)
        {
            // A null control means no Do method has run on this helper, so there is nothing to
            // rebuild with.
            if (GridGanttControl == null)
                return;

            PSReportPrintTool vReportPrintTool = (PSReportPrintTool)sender;
            vReportPrintTool.ClosePreview();

            // These defaults ("No Name", empty filter, no active filters) apply unless the old
            // report is a PSXtraReport whose Tag is an ActiveFilterStringList. Title and Filter
            // are only read in that case.
            ActiveFilterStringList vActiveFilterStringList = null;
            string vTitle = "No Name";
            string vFilter = "";
            if (vReportPrintTool.Report is PSXtraReport && ((PSXtraReport)vReportPrintTool.Report).Tag is ActiveFilterStringList)
            {
                vActiveFilterStringList = (ActiveFilterStringList)((PSXtraReport)vReportPrintTool.Report).Tag;
                vTitle = ((PSXtraReport)vReportPrintTool.Report).Title;
                vFilter = ((PSXtraReport)vReportPrintTool.Report).Filter;
            }

            if (GridView != null)
            {
                PSXtraReport vReport = GridGanttControl.ExportToGridGantt(GridView, e.GenerateReportHeaderFooter, e.ReportHeaderFooter, e.PrinterPageSettings, vActiveFilterStringList, vTitle, vFilter);
                vReportPrintTool = new PSReportPrintTool(vReport, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
                // Subscribing again lets later header/footer changes rebuild once more. The
                // PowerPoint menu entries are not registered on rebuilt previews.
                vReportPrintTool.ReportHeaderFooterChanged += vReportPrintTool_ReportHeaderFooterChanged;
                vReportPrintTool.ShowPreview();
            }
            else
            {
                // Stored settings take precedence. For example, if ShowPreview received non-null
                // settings, the page settings in the event are discarded and only the
                // header/footer changes take effect.
                ProteusReportSettings vProteusReportSettings = new ProteusReportSettings(e.PrinterPageSettings);
                if (ProteusReportSettings != null)
                    vProteusReportSettings = ProteusReportSettings;

                PSXtraReport vReport = GridGanttControl.ExportToGridGantt(PDSTable, e.GenerateReportHeaderFooter, e.ReportHeaderFooter, vProteusReportSettings, GridLayout, FromDate, ToDate, ExpandAllDetails, ExpandGroups, vActiveFilterStringList, vTitle, vFilter);
                vReportPrintTool = new PSReportPrintTool(vReport, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
                vReportPrintTool.ReportHeaderFooterChanged += vReportPrintTool_ReportHeaderFooterChanged;
                vReportPrintTool.ShowPreview();
            }
        }

        /// <summary>
        /// Returns the report without showing a preview. The helper is dropped afterwards because
        /// nothing subscribes to it.
        /// </summary>
        public static PSXtraReport CreateReport(GridGanttControl pGridGanttControl, PDSTable pPDSTable, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, GridLayout pGridLayout, DateTime pFromDate, DateTime pToDate, bool pExpandAllDetails, bool pExpandGroups, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            GridGanttXtraReportHelper vHelper = new GridGanttXtraReportHelper();
            return vHelper.DoCreateReport(pGridGanttControl, pPDSTable, pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pGridLayout, pFromDate, pToDate, pExpandAllDetails, pExpandGroups, pActiveFilterStringList, pTitle, pFilter);
        }

        /// <summary>
        /// It stores the same values as the table path except ProteusReportSettings, which is only
        /// passed through to the export.
        /// </summary>
        public PSXtraReport DoCreateReport(GridGanttControl pGridGanttControl, PDSTable pPDSTable, bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, GridLayout pGridLayout, DateTime pFromDate, DateTime pToDate, bool pExpandAllDetails, bool pExpandGroups, ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            GridGanttControl = pGridGanttControl;
            PDSTable = pPDSTable;
            GridLayout = pGridLayout;
            FromDate = pFromDate;
            ToDate = pToDate;
            ExpandAllDetails = pExpandAllDetails;
            ExpandGroups = pExpandGroups;
            return GridGanttControl.ExportToGridGantt(pPDSTable, pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pGridLayout, pFromDate, pToDate, pExpandAllDetails, pExpandGroups, pActiveFilterStringList, pTitle, pFilter);
        }
    }
}
