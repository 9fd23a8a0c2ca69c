// Stand-in for DevExpress MapLegendBase: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MapLegendBase
    {
        public string Header { get; set; } = "";
    }
}
