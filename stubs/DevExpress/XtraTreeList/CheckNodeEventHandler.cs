// Stand-in for DevExpress CheckNodeEventHandler: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
}
