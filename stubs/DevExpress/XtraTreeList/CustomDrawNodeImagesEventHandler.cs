// Stand-in for DevExpress CustomDrawNodeImagesEventHandler: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);
}
