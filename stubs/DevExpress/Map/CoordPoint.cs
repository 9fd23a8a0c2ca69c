// Stand-in for DevExpress CoordPoint: only the members this code calls.
namespace DevExpress.Map
{
    /// <summary>A point of a map coordinate system: X is longitude (or x), Y latitude (or y).</summary>
    public abstract class CoordPoint
    {
        protected CoordPoint(double x, double y) { XCoord = x; YCoord = y; }
        internal double XCoord, YCoord;
        public double GetX() => XCoord;
        public double GetY() => YCoord;
    }
}
