// Stand-in for DevExpress ViewportChangedEventHandler: only the members this code calls.
namespace DevExpress.XtraMap
{
    public delegate void ViewportChangedEventHandler(object sender, ViewportChangedEventArgs e);
}
