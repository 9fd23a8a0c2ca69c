// Stand-in for DevExpress NodeEventHandler: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
}
