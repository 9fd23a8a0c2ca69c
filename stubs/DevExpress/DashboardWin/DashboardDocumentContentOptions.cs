// Stand-in for DevExpress DashboardDocumentContentOptions: only the members this code calls.
namespace DevExpress.DashboardWin
{
    public class DashboardDocumentContentOptions
    {
        public DashboardPrintingFilterState FilterState { get; set; }
    }
}
