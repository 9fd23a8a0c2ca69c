// Stand-in for DevExpress ItemClickEventHandler: only the members this code calls.
namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}
