using System;

namespace Garlevan.Reporting.Designer
{
    /// <summary>
    /// The header/footer settings chosen in a preview, for the owner to rebuild the report with.
    /// </summary>
    public class ReportHeaderFooterChangedEventArgs : EventArgs
    {
        public ReportHeaderFooterChangedEventArgs(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter, PrinterPageSettings pPrinterPageSettings)
        {
            GenerateReportHeaderFooter = pGenerateReportHeaderFooter;
            ReportHeaderFooter = pReportHeaderFooter;
            PrinterPageSettings = pPrinterPageSettings;
        }

        public bool GenerateReportHeaderFooter { get; private set; }
        public ReportHeaderFooter ReportHeaderFooter { get; private set; }
        public PrinterPageSettings PrinterPageSettings { get; private set; }
    }
}
