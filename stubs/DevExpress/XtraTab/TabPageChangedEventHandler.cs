// Stand-in for DevExpress TabPageChangedEventHandler: only the members this code calls.
namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
}
