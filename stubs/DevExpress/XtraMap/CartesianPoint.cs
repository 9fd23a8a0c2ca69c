// Stand-in for DevExpress CartesianPoint: only the members this code calls.
using DevExpress.Map;

namespace DevExpress.XtraMap
{
    public class CartesianPoint : CoordPoint
    {
        public CartesianPoint() : this(0, 0) { }
        public CartesianPoint(double x, double y) : base(x, y) { }
        public double X { get => XCoord; set => XCoord = value; }
        public double Y { get => YCoord; set => YCoord = value; }
    }
}
