/*
 * Report that can host a WinForms GridControl as a printed control in its detail band, with all
 * header, footer and settings handling left to BaseXtraReport.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Util;

#endregion

namespace Proteus.Reporting
{
    public class CompletionXtraReport : BaseXtraReport
    {
        public GridControl GridControl { get; set; }

        /// <summary>
        /// Wraps the grid in a WinControlContainer at the band's top-left corner with a fixed size,
        /// and keeps the grid in the GridControl property.
        /// </summary>
        public void AddGridControl(GridControl pGridControl)
        {
            var vWinControlContainer = new WinControlContainer();
            vWinControlContainer.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            vWinControlContainer.Name = "winControlContainer1";
            vWinControlContainer.SizeF = new System.Drawing.SizeF(546.8751F, 25.0834F);
            vWinControlContainer.WinControl = pGridControl;
            GridControl = pGridControl;
            DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            vWinControlContainer});
        }

        /// <summary>
        /// Passes the header, footer, settings, title, filter, image and log arguments unchanged to
        /// BaseXtraReport.
        /// </summary>
        public CompletionXtraReport(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, ProteusReportSettings pProteusReportSettings, string pTitle, string pFilter, Image[] pImages, string pLogSource)
            : base(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pTitle, pFilter, pImages, pLogSource)
        {
        }

        /// <summary>
        /// Brackets designer initialization with BeginInit and EndInit, configuring nothing in
        /// between.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // CompletionXtraReport
            // 
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
