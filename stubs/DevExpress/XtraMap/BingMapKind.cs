// Stand-in for DevExpress BingMapKind: only the members this code calls.
namespace DevExpress.XtraMap
{
    public enum BingMapKind { Area, Road, Hybrid }
}
