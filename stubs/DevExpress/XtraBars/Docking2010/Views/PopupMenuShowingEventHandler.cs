// Stand-in for DevExpress PopupMenuShowingEventHandler: only the members this code calls.
namespace DevExpress.XtraBars.Docking2010.Views
{
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
