// Stand-in for DevExpress DashboardFontInfo: only the members this code calls.
namespace DevExpress.DashboardWin
{
    public class DashboardFontInfo
    {
        public byte GdiCharSet { get; set; }
        public string Name { get; set; }
    }
}
