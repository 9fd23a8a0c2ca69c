// Stand-in for DevExpress DynamicMiniMapBehavior: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class DynamicMiniMapBehavior : MiniMapBehaviorBase { }
}
