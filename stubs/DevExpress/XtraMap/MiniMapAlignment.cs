// Stand-in for DevExpress MiniMapAlignment: only the members this code calls.
namespace DevExpress.XtraMap
{
    public enum MiniMapAlignment { TopLeft, TopRight, BottomLeft, BottomRight }
}
