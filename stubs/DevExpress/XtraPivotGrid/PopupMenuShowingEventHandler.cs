// Stand-in for DevExpress PopupMenuShowingEventHandler: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
