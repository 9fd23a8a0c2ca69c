/*
 * Report base class that adds a log source and the application's report settings to PSXtraReport.
 * The full constructor passes the settings' printer page settings to the base, copies the
 * settings' watermark onto the report and replaces the header and footer with a field-substituted
 * copy. The short constructor sets neither LogSource nor ProteusReportSettings. GetReportTitle is
 * a static helper that asks the user for a title when a header or footer needs one.
 */
using System;
using System.Windows.Forms;
using Proteus.Reporting;

namespace Proteus.Reporting {
    /// <summary>
    /// This class has been added to the system to create a base class for PSReport used to include
    /// additional membership such as object level logging
    /// </summary>
    public class BaseXtraReport : Garlevan.Reporting.Designer.PSXtraReport {
        public string LogSource { get; private set; }
        public ProteusReportSettings ProteusReportSettings { get; private set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseXtraReport(bool pGenerateReportHeaderFooter, Garlevan.Reporting.Designer.ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, string pTitle, string pFilter, System.Drawing.Image[] pImages, string pLogSource)
            : base(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings.PrinterPageSettings, pTitle, pFilter, pImages) {
            InitializeComponent();
            this.LogSource = pLogSource;
            this.ProteusReportSettings = pProteusReportSettings;
            this.Watermark.CopyFrom(pProteusReportSettings.WaterMark);
            // Runs after the base constructor, so the field-substituted header and footer replace
            // the one the base received.
            this.ReportHeaderFooter = BRAVEBEX.Proteus.Util.GeneralUtil.GetReportHeaderFooterAfterReplaceFields(pReportHeaderFooter);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public BaseXtraReport(Garlevan.Reporting.Designer.ReportHeaderFooter pReportHeaderFooter, string pTitle, string pFilter, System.Drawing.Image[] pImages)
            : base(pReportHeaderFooter, pTitle, pFilter, pImages) {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true with pNewTitle equal to pTitle when a title is given, or when no header or
        /// footer slot contains "title" in any letter case. A HeaderMiddle of {Title}, for example,
        /// does count. Otherwise it shows a dialog pre-filled with the title last stored under
        /// pRegistryKey. OK stores the new title and returns it with true; cancel returns false and
        /// leaves pNewTitle as the original empty title.
        /// </summary>
        public static bool GetReportTitle(Garlevan.Reporting.Designer.ReportHeaderFooter pReportHeaderFooter, string pTitle, out string pNewTitle, string pRegistryKey) {
            bool rslt = true;
            pNewTitle = pTitle;
            if (String.IsNullOrEmpty(pTitle)) {
                if ((pReportHeaderFooter.HeaderLeft
                    + pReportHeaderFooter.HeaderMiddle
                    + pReportHeaderFooter.HeaderRight
                    + pReportHeaderFooter.FooterLeft
                    + pReportHeaderFooter.FooterMiddle
                    + pReportHeaderFooter.FooterRight).ToLower().Contains("title")) {
                    rslt = false;
                    pTitle = BRAVEBEX.Windows.RegistrySettings.GetStringValue(pRegistryKey, "");
                    DialogChooseReportTitle dlgTitle = new DialogChooseReportTitle(pTitle);
                    if (dlgTitle.ShowDialog(frmMain.Current) == DialogResult.OK) {
                        pNewTitle = dlgTitle.ReportTitle;
                        BRAVEBEX.Windows.RegistrySettings.SetValue(pRegistryKey, pNewTitle);
                        rslt = true;
                    }
                }
            }
            return rslt;
        }

        private void InitializeComponent() {
        }
    }
}
