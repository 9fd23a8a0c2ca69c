// Stand-in for DevExpress MapDotShapeKind: only the members this code calls.
namespace DevExpress.XtraMap
{
    public enum MapDotShapeKind { Circle, Rectangle }
}
