// Stand-in for DevExpress ReportDesigner: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraReports.Design
{
    public class ReportDesigner
    {
    }
}
