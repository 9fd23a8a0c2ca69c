// Stand-in for DevExpress ReportUnit: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }
}
