// Stand-in for DevExpress SimpleMarker: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class SimpleMarker : MarkerBase { }
}
