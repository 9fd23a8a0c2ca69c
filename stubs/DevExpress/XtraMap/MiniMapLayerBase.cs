// Stand-in for DevExpress MiniMapLayerBase: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MiniMapLayerBase { }
}
