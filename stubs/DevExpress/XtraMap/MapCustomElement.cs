// Stand-in for DevExpress MapCustomElement: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MapCustomElement : MapPointer { }
}
