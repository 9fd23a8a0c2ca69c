// Stand-in for DevExpress SizeLegend: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class SizeLegend : MapLegendBase
    {
        public MapItemsLayerBase Layer { get; set; }
    }
}
