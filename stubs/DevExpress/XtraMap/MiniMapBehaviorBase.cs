// Stand-in for DevExpress MiniMapBehaviorBase: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MiniMapBehaviorBase { }
}
