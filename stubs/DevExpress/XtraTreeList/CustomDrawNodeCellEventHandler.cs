// Stand-in for DevExpress CustomDrawNodeCellEventHandler: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
}
