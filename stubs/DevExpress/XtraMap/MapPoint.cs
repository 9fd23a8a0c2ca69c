// Stand-in for DevExpress MapPoint: only the members this code calls.
namespace DevExpress.XtraMap
{
    public struct MapPoint
    {
        public MapPoint(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
