// Stand-in for DevExpress ColorScaleLegend: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class ColorScaleLegend : MapLegendBase
    {
        public MapItemsLayerBase Layer { get; set; }
    }
}
