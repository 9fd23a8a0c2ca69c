using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Garlevan.Reporting.Designer
{
    /// <summary>
    /// Previews and prints a report. The preview window gets a "Header and Footer" button that edits
    /// the report's header/footer (with its section locks) and raises ReportHeaderFooterChanged with
    /// the result, for the owner to rebuild the report.
    /// </summary>
    public class PSReportPrintTool : ReportPrintTool
    {
        public event ReportHeaderFooterChangedEventArgsEventHandler ReportHeaderFooterChanged;

        readonly Image[] gImages;

        public PSReportPrintTool(XtraReport pReport, Image[] pImages) : base(pReport)
        {
            gImages = pImages;
            var vBar = new ToolStrip { Dock = DockStyle.Top };
            vBar.Items.Add("Header and Footer...", null, (sender, e) => EditHeaderFooter());
            PreviewForm.Controls.Add(vBar);
        }

        void EditHeaderFooter()
        {
            PSXtraReport vReport = Report as PSXtraReport;
            ReportHeaderFooter vReportHeaderFooter = (vReport != null ? vReport.ReportHeaderFooter : null) ?? new ReportHeaderFooter();
            using (HeaderFooterForm f = new HeaderFooterForm(vReportHeaderFooter.HeaderLeftLock, vReportHeaderFooter.HeaderMiddleLock, vReportHeaderFooter.HeaderRightLock, vReportHeaderFooter.FooterLeftLock, vReportHeaderFooter.FooterMiddleLock, vReportHeaderFooter.FooterRightLock))
            {
                f.EditValue = vReportHeaderFooter.ToDXHeaderFooter();
                f.Images = gImages;
                if (f.ShowDialog(PreviewForm) == DialogResult.OK && ReportHeaderFooterChanged != null)
                    ReportHeaderFooterChanged(this, new ReportHeaderFooterChangedEventArgs(vReport == null || vReport.GenerateHeaderFooter,
                        ReportHeaderFooter.FromDXHeaderFooter((PageHeaderFooter)f.EditValue), vReport != null ? vReport.PrinterPageSettings : null));
            }
        }
    }
}
