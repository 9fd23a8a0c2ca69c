/*
 * Wraps a PSXtraReport and converts its layout to and from a string. LoadReport writes the string
 * as UTF-8 into a memory stream, rewinds it, loads the layout and sets the title. SaveReport saves
 * the layout to a stream and reads it back as text. Both methods log failures instead of throwing:
 * a failed load returns false and a failed save returns an empty string.
 */
using System.Drawing;
using System.IO;
using System.Text;
using DevExpress.XtraReports.UI;
using Garlevan.Reporting.Designer;
using BRAVEBEX.QA;

namespace Proteus.Reporting
{
    public class QSXtraReport
    {
        private PSXtraReport gReport;
        public PSXtraReport Report
        {
            get { return gReport; }
            set { gReport = value; }
        }
        public QSXtraReport(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, PrinterPageSettings pPrinterPageSettings, string pTitle, string pFilter, Image[] pImages)
        {
            gReport = new PSXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, pPrinterPageSettings, pTitle, pFilter, pImages);
        }
        /// <summary>
        /// This constructor passes no page settings. It sets GenerateHeaderFooter after
        /// construction, because the PSXtraReport constructor it calls does not take that flag.
        /// </summary>
        public QSXtraReport(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, string pTitle, string pFilter, Image[] pImages)
        {
            gReport = new PSXtraReport(pReportHeaderFooter, pTitle, pFilter, pImages);
            gReport.GenerateHeaderFooter = pGenerateReportHeaderFooter;
        }
        public bool LoadReport(string pReport, string pTitle)
        {
            bool vReturnValue = false;

            MemoryStream vMemoryStream = new MemoryStream();
            try
            {
                StreamWriter vStreamWriter = new StreamWriter(vMemoryStream, Encoding.UTF8);
                vStreamWriter.Write(pReport);
                vStreamWriter.Flush();
                // Without the rewind, LoadLayout would start reading at the end of the written
                // data.
                vMemoryStream.Position = 0;

                Report.LoadLayout(vMemoryStream);
                Report.Title = pTitle;
                // The stream is closed only on success; after an exception it is left to garbage
                // collection.
                vMemoryStream.Close();
                vReturnValue = true;
            }
            catch (System.Exception vE)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in QSXtraReport Load.  Message: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(vE));
            }

            return vReturnValue;
        }
        
        public string SaveReport()
        {
            string vReport = "";

            try
            {
                MemoryStream vMs = new MemoryStream();
                Report.SaveLayout(vMs);
                // The stream is rewound so the reader starts at the beginning of the saved layout.
                // The reader decodes with its default UTF-8, unless a byte order mark says
                // otherwise.
                vMs.Seek(0, SeekOrigin.Begin);
                StreamReader vSr = new StreamReader(vMs);
                vReport = vSr.ReadToEnd();
                vMs.Close();
            }
            catch (System.Exception vE)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in QSXtraReport Save.  Message: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(vE));
            }

            return vReport;
        }
    }
}
