// Stand-in for DevExpress Marker: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class Marker : SimpleMarker { }
}
