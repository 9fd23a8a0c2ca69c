// Stand-in for DevExpress MarkerKind: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum MarkerKind { Square, Diamond, Triangle, InvertedTriangle, Circle, Plus, Cross, Star, Pentagon, Hexagon }
}
