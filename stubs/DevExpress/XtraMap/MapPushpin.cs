// Stand-in for DevExpress MapPushpin: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MapPushpin : MapPointer { }
}
