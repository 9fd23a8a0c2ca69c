// Stand-in for DevExpress FocusedNodeChangedEventHandler: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
}
