// Stand-in for DevExpress ReportState: only the members this code calls.
namespace DevExpress.XtraReports.UserDesigner
{
    public enum ReportState { None, New, Opened, Changed, Saved }
}
