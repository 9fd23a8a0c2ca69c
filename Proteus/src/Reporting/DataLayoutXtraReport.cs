/*
 * Puts a Windows Forms data layout control into a report so it can be previewed and printed. The
 * base constructor sets up header, footer, settings, title, filter and images.
 * AddDataLayoutControl then wraps the control in a WinControlContainer on the detail band and
 * keeps a reference in QSDataLayoutControl, so it must run before the report's documents are
 * generated.
 */
using System.Collections.Generic;
using DevExpress.XtraCharts;
using System.Drawing.Imaging;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.Utils;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration;

namespace Proteus.Reporting
{
    public class DataLayoutXtraReport:BaseXtraReport
    {
        public Proteus.Tools.QSDataLayoutControl QSDataLayoutControl { get; set; }

        public void AddDataLayoutControl(Proteus.Tools.QSDataLayoutControl pQSDataLayoutControl)
        {
            // The container draws the hosted control into the report at the top-left of the detail
            // band, with a fixed size in the report's units.
            WinControlContainer vXRControl1 = new WinControlContainer();
            vXRControl1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            vXRControl1.Name = "winControlContainer1";
            vXRControl1.SizeF = new System.Drawing.SizeF(546.8751F, 25.0834F);

            vXRControl1.WinControl = pQSDataLayoutControl;
            this.QSDataLayoutControl = pQSDataLayoutControl;

            // Each call adds a new container at the same position, so calling it twice places two
            // containers over each other.
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            vXRControl1});

        }

        public DataLayoutXtraReport(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, string pTitle, string pFilter, Image[] pImages, string pLogSource) : base(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pFilter, pImages, pLogSource)
        {
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
