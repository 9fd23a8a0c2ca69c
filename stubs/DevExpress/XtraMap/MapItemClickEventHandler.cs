// Stand-in for DevExpress MapItemClickEventHandler: only the members this code calls.
namespace DevExpress.XtraMap
{
    public delegate void MapItemClickEventHandler(object sender, MapItemClickEventArgs e);
}
