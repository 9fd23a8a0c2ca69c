// Stand-in for DevExpress BaseView: only the members this code calls.
namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseView : System.ComponentModel.Component
    {
        public event PopupMenuShowingEventHandler PopupMenuShowing;
    }
}
