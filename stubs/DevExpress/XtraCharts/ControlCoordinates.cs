// Stand-in for DevExpress ControlCoordinates: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class ControlCoordinates
    {
        public ControlCoordinates(Point point) { Point = point; }
        public Point Point { get; }
    }
}
