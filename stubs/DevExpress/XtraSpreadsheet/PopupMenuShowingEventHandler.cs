// Stand-in for DevExpress PopupMenuShowingEventHandler: only the members this code calls.
namespace DevExpress.XtraSpreadsheet
{
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
