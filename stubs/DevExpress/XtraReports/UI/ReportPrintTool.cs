// Stand-in for DevExpress ReportPrintTool: only the members this code calls.
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class ReportPrintTool : PrintTool
    {
        public ReportPrintTool(XtraReport report) : base(report.PrintingSystem) { Report = report; }
        public XtraReport Report { get; }
        protected override void CreateDocumentIfEmpty() { if (Report.Pages.Count == 0) Report.CreateDocument(); }
    }
}
