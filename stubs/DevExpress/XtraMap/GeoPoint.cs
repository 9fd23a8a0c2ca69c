// Stand-in for DevExpress GeoPoint: only the members this code calls.
using System.Globalization;
using DevExpress.Map;

namespace DevExpress.XtraMap
{
    public class GeoPoint : CoordPoint
    {
        public GeoPoint() : this(0, 0) { }
        public GeoPoint(double latitude, double longitude) : base(longitude, latitude) { }
        public double Latitude { get => YCoord; set => YCoord = value; }
        public double Longitude { get => XCoord; set => XCoord = value; }
        /// <summary>"latitude, longitude" with invariant decimals.</summary>
        public static GeoPoint Parse(string s)
        {
            string[] parts = s.Split(',');
            return new GeoPoint(double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture), double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture));
        }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}, {1}", Latitude, Longitude);
    }
}
