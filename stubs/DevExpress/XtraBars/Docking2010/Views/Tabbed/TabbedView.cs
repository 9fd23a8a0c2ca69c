// Stand-in for DevExpress TabbedView: only the members this code calls.
namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class TabbedView : BaseView
    {
    }
}
