// Stand-in for DevExpress TabNavigationPage: only the members this code calls.
namespace DevExpress.XtraBars.Navigation
{
    public class TabNavigationPage : NavigationPageBase
    {
        public System.Windows.Forms.Padding BackgroundPadding { get; set; }
    }
}
