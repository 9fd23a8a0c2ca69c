// Stand-in for DevExpress DashboardPrintingOptions: only the members this code calls.
namespace DevExpress.DashboardWin
{
    public class DashboardPrintingOptions
    {
        public DashboardDocumentContentOptions DocumentContentOptions { get; } = new DashboardDocumentContentOptions();
        public DashboardFontInfo FontInfo { get; } = new DashboardFontInfo();
    }
}
