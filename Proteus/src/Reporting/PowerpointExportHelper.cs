/*
 * Adds a "PPTX File" item to the export menu and the send menu of a report print preview, and
 * turns the report into a PowerPoint file of page images. Both Register methods attach to
 * PreviewForm.Shown, so the item is added each time the form raises Shown. CreatePowerpointFile
 * renders each page as a 300 dpi PNG into a new temporary folder and sorts the images into page
 * order. It then adds one slide per image to a document, which is created from a template when one
 * exists. Exceptions raised by either click handler are shown in a message box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Export;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.OpenXML;
using BRAVEBEX.Proteus.Util;

namespace Proteus.Reporting
{
    class PowerpointExportHelper
    {
        /// <summary>
        /// This is null when the tool's report is not an XtraReport.
        /// </summary>
        private XtraReport Report => ReportPrintTool.Report as XtraReport;

        private ReportPrintTool ReportPrintTool { get; set; }

        public PowerpointExportHelper(ReportPrintTool vReportPrintTool)
        {
            ReportPrintTool = vReportPrintTool;
        }

        internal void RegisterExportToPowerpoint()
        {
            // The menu is looked up on the shown form, because its bar manager is reached through
            // the form passed as sender.
            ReportPrintTool.PreviewForm.Shown += new EventHandler((sender, e) =>
            {
                PrintPreviewFormEx vPreviewForm = (PrintPreviewFormEx)sender;
                // The casts assume that the ExportFile command item is a PrintPreviewBarItem whose
                // drop-down is a PopupMenu.
                PrintPreviewBarItem vExportItem = (PrintPreviewBarItem)vPreviewForm.PrintBarManager.GetBarItemByCommand(PrintingSystemCommand.ExportFile);
                PopupMenu vMenu = (PopupMenu)vExportItem.DropDownControl;

                BarButtonItem vExportToPowerpointButton = new BarButtonItem();
                vExportToPowerpointButton.ItemClick += (pBarItem, pItemClickEventArgs) =>
                { 
                    try
                    {
                        System.Windows.Forms.SaveFileDialog vDialog = new System.Windows.Forms.SaveFileDialog();
                        vDialog.Filter = "Powerpoint OpenXML|*.pptx";
                        if (vDialog.ShowDialog(vPreviewForm) == System.Windows.Forms.DialogResult.OK)
                        {
                            CreatePowerpointFile(vDialog.FileName);
                            // Process.Start on a file path opens it with the application the shell
                            // associates with .pptx.
                            if (frmMain.Current.ShowMessageBox(ReportPrintTool.PreviewForm, "Do you want to open this file?", "Export", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                System.Diagnostics.Process.Start(vDialog.FileName);                           
                        }
                    }
                    catch (Exception vE)
                    {
                        System.Windows.Forms.MessageBox.Show(vE.Message);
                    }
                };
                vExportToPowerpointButton.Caption = "PPTX File";
                vMenu.AddItem(vExportToPowerpointButton);
            });
        }

        private void CreatePowerpointFile(string pFileName)
        {            
            // The token returned here is handed back to TryHide in the finally block, so the
            // indicator is hidden even if creation fails.
            object vWaitToken = ReportPrintTool.PrintingSystem.GetService<IWaitIndicator>().TryShow("Creating Powerpoint File");
            try
            {
                // A folder named by a new GUID keeps the page images of different exports apart.
                // "Page.png" is the base name the exported files are derived from.
                string vTempFullFilename = Path.Combine(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), "Page.png");
                Directory.CreateDirectory(Path.GetDirectoryName(vTempFullFilename));
                // DifferentFiles writes one image per page. These options are set on the report
                // itself and remain set after the export.
                Report.ExportOptions.Image.ExportMode = ImageExportMode.DifferentFiles;
                Report.ExportOptions.Image.Format = System.Drawing.Imaging.ImageFormat.Png;
                Report.ExportOptions.Image.Resolution = 300;
                Report.ExportToImage(vTempFullFilename);
                // Sorting by name length first keeps numeric order: Page2 (5 characters) comes
                // before Page10 (6 characters), whereas a plain name sort would put Page10 first.
                string[] vFiles = Directory.GetFiles(Path.GetDirectoryName(vTempFullFilename), "Page*.png")
                    .OrderBy(vF => Path.GetFileNameWithoutExtension(vF).Length)
                    .ThenBy(vF => Path.GetFileNameWithoutExtension(vF), StringComparer.OrdinalIgnoreCase)
                    .ToArray();

                // The workspace expression, if it is a string, names a file under the template
                // path. Otherwise ReportTemplate.pptx is used when present. Any path that does not
                // exist falls back to no template.
                string vTemplate = GeneralUtil.EvaluateWorkspaceSystemExpression(SystemExpressionName.SYSTEM_REPORTING_POWERPOINTTEMPLATE) as string;
                if (vTemplate != null)
                    vTemplate = Path.Combine(frmMain.ProteusTemplatePath, vTemplate);
                else if (File.Exists(Path.Combine(frmMain.ProteusTemplatePath, "ReportTemplate.pptx")))
                    vTemplate = Path.Combine(frmMain.ProteusTemplatePath, "ReportTemplate.pptx");
                if (!File.Exists(vTemplate))
                    vTemplate = null;

                PowerpointDocument vPowerpointDocument = vTemplate == null ? PowerpointDocument.Create(pFileName) : PowerpointDocument.Create(pFileName, vTemplate);                
                foreach (string vFile in vFiles)
                {
                    // Disposing the image releases its file so the folder delete below can
                    // succeed.
                    using (Image vImage = Image.FromFile(vFile))
                    {
                        vPowerpointDocument.AddImageSlide(vImage, 0.85f, 2000);
                    }
                }
                vPowerpointDocument.Close();

                // A failed cleanup is ignored. If an earlier step throws, the temporary folder is
                // left in place.
                try
                {
                    Directory.Delete(Path.GetDirectoryName(vTempFullFilename), true);
                }
                catch
                { }
            }
            finally
            {
                ReportPrintTool.PrintingSystem.GetService<IWaitIndicator>().TryHide(vWaitToken);
            }
        }

        /// <summary>
        /// Works like RegisterExportToPowerpoint, but on the SendFile menu, and it emails the saved
        /// file instead of offering to open it.
        /// </summary>
        internal void RegisterSendToPowerepoint()
        {
            ReportPrintTool.PreviewForm.Shown += new EventHandler((sender, e) =>
            {
                PrintPreviewFormEx vPreviewForm = (PrintPreviewFormEx)sender;
                PrintPreviewBarItem vExportItem = (PrintPreviewBarItem)vPreviewForm.PrintBarManager.GetBarItemByCommand(PrintingSystemCommand.SendFile);
                PopupMenu vMenu = (PopupMenu)vExportItem.DropDownControl;

                BarButtonItem vSendToPowerpointButton = new BarButtonItem();
                vSendToPowerpointButton.ItemClick += (pBarItem, pItemClickEventArgs) =>
                {
                    try
                    {
                        System.Windows.Forms.SaveFileDialog vDialog = new System.Windows.Forms.SaveFileDialog();
                        vDialog.Filter = "Powerpoint OpenXML|*.pptx";
                        if (vDialog.ShowDialog(vPreviewForm) == System.Windows.Forms.DialogResult.OK)
                        {
                            CreatePowerpointFile(vDialog.FileName);
                            EmailSender vEmailSender = new EmailSender(vPreviewForm);
                            // The saved .pptx is the only attachment, and the subject is fixed.
                            vEmailSender.Send(new string[] { vDialog.FileName }, new EmailOptions() { Subject = "Report from Proteus" });
                        }
                    }
                    catch (Exception vE)
                    {
                        System.Windows.Forms.MessageBox.Show(vE.Message);
                    }
                };
                vSendToPowerpointButton.Caption = "PPTX File";
                vMenu.AddItem(vSendToPowerpointButton);
            });
        }
    }
}
