// Stand-in for DevExpress DashboardPrintingFilterState: only the members this code calls.
namespace DevExpress.DashboardWin
{
    public enum DashboardPrintingFilterState { None, Caption, SeparatePage }
}
