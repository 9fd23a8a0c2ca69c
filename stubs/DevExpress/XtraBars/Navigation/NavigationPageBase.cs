// Stand-in for DevExpress NavigationPageBase: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPageBase : Panel
    {
        public NavigationPageBase() { Dock = DockStyle.Fill; }
        public string Caption { get; set; } = "";
    }
}
