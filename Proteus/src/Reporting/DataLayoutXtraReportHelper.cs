/*
 * Shows a print preview of a data layout control and rebuilds it when the user changes the header
 * or footer. The static ShowPreview creates a helper instance and runs DoShowPreview.
 * DoShowPreview stores the source control in ProteusDataLayoutControl, builds a
 * DataLayoutXtraReport from default settings and the workspace's header and footer, generates its
 * pages and opens a PSReportPrintTool preview. The change handler closes that preview, builds a
 * replacement from the stored control and subscribes itself again, so one instance serves every
 * preview in the chain.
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
    public class DataLayoutXtraReportHelper
    {
        public ProteusDataLayoutControl ProteusDataLayoutControl { get; private set; }

        /// <summary>
        /// Use this little method to run the report.
        /// </summary>
        public static void ShowPreview(bool pGenerateReportHeaderFooter, ProteusDataLayoutControl pProteusDataLayoutControl,
            ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            // An instance is needed because the change handler reads the control kept in its
            // property.
            DataLayoutXtraReportHelper oDataLayoutXtraReportHelper = new DataLayoutXtraReportHelper();
            oDataLayoutXtraReportHelper.DoShowPreview(pGenerateReportHeaderFooter, pProteusDataLayoutControl,
                pActiveFilterStringList, pTitle, pFilter);
        }

        public void DoShowPreview(bool pGenerateReportHeaderFooter, ProteusDataLayoutControl pProteusDataLayoutControl, 
            ActiveFilterStringList pActiveFilterStringList, string pTitle, string pFilter)
        {
            ProteusDataLayoutControl = pProteusDataLayoutControl;
            // Report images are read from repository storage on each call and converted with
            // GetImage into the array given to both the report and the print tool.
            Image[] vImages = Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray();

            ProteusReportSettings vReportSettings = new ProteusReportSettings();
            DataLayoutXtraReport vXtraReport1 = new DataLayoutXtraReport(pGenerateReportHeaderFooter,
                pProteusDataLayoutControl.Workspace.ReportHeaderFooter, vReportSettings, pTitle, pFilter, vImages, "");
            vXtraReport1.AddDataLayoutControl(pProteusDataLayoutControl.DataLayoutControl);
            // Pages are generated before the print tool is created, so the tool receives a report
            // whose document already exists.
            vXtraReport1.CreateDocuments(false);

            vXtraReport1.PrintingSystem.Document.AutoFitToPagesWidth = 1;
            PSReportPrintTool vReportPrintTool = new PSReportPrintTool(vXtraReport1, vImages);

            // Lays out the preview as a grid of pages, columns by rows, taken from the report's
            // settings.
            vReportPrintTool.PreviewForm.PrintControl.SetPageView(vXtraReport1.ProteusReportSettings.PreviewColumns, vXtraReport1.ProteusReportSettings.PreviewRows);
            
            if (vXtraReport1.ProteusReportSettings.ScaleToPageWidth)
                vReportPrintTool.PrintingSystem.Document.AutoFitToPagesWidth = 1;

            // Subscribed before ShowPreview so header/footer edits made in this preview come back
            // to this helper.
            vReportPrintTool.ReportHeaderFooterChanged += new ReportHeaderFooterChangedEventArgsEventHandler(vReportPrintTool_ReportHeaderFooterChanged);
            vReportPrintTool.ShowPreview();
        }

        void vReportPrintTool_ReportHeaderFooterChanged(object sender, ReportHeaderFooterChangedEventArgs e)
        {
            // Without a stored control there is nothing to rebuild, and the open preview is left
            // as it is.
            if (ProteusDataLayoutControl != null)
            {
                Image[] vImages = Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray();

                PSReportPrintTool vReportPrintTool = (PSReportPrintTool)sender;
                vReportPrintTool.ClosePreview();

                ActiveFilterStringList vActiveFilterStringList = null;
                string vTitle = "No Name";
                string vReadableFilter = "";
                // Title and filter are copied only from a PSXtraReport whose Tag holds an
                // ActiveFilterStringList; otherwise the rebuilt report gets "No Name" and an empty
                // filter.
                if (vReportPrintTool.Report is PSXtraReport && ((PSXtraReport)vReportPrintTool.Report).Tag is ActiveFilterStringList)
                {
                    vActiveFilterStringList = (ActiveFilterStringList)((PSXtraReport)vReportPrintTool.Report).Tag;
                    vTitle = ((PSXtraReport)vReportPrintTool.Report).Title;
                    vReadableFilter = ((PSXtraReport)vReportPrintTool.Report).Filter;
                }

                ProteusReportSettings vReportSettings = new ProteusReportSettings();
                // Settings of the closed report carry over when it derives from BaseXtraReport;
                // otherwise defaults are used.
                if (vReportPrintTool.Report is BaseXtraReport)
                    vReportSettings = ((BaseXtraReport)vReportPrintTool.Report).ProteusReportSettings;

                // The header/footer choice comes from the event arguments, not from the workspace
                // as in DoShowPreview.
                DataLayoutXtraReport vDataLayoutXtraReport = new DataLayoutXtraReport(e.GenerateReportHeaderFooter, 
                    e.ReportHeaderFooter, vReportSettings, vTitle, vReadableFilter, vImages, "");
                vDataLayoutXtraReport.AddDataLayoutControl(ProteusDataLayoutControl.DataLayoutControl);
                vDataLayoutXtraReport.CreateDocuments(false);
                vReportPrintTool = new PSReportPrintTool(vDataLayoutXtraReport, Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
                // Re-subscribing on the new tool lets each later header/footer change repeat this
                // rebuild.
                vReportPrintTool.ReportHeaderFooterChanged += new ReportHeaderFooterChangedEventArgsEventHandler(vReportPrintTool_ReportHeaderFooterChanged);
                vReportPrintTool.ShowPreview();
            }

        }
    }
}
