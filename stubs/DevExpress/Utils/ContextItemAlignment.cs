// Stand-in for DevExpress ContextItemAlignment: only the members this code calls (names parsed from stored tile templates).
namespace DevExpress.Utils
{
    public enum ContextItemAlignment { TopNear, TopFar, BottomNear, BottomFar, CenterNear, CenterFar, Center, NearTop, NearCenter, NearBottom, FarTop, FarCenter, FarBottom }
}
