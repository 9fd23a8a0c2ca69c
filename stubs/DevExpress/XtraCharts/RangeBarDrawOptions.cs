// Stand-in for DevExpress RangeBarDrawOptions: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class RangeBarDrawOptions : BarDrawOptions
    {
        public Marker MaxValueMarker { get; } = new Marker();
        public Marker MinValueMarker { get; } = new Marker();
        public bool MaxValueMarkerVisible { get; set; }
        public bool MinValueMarkerVisible { get; set; }
    }
}
