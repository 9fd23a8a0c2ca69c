// Stand-in for DevExpress TextAlignment: only the members this code calls.
namespace DevExpress.XtraMap
{
    public enum TextAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Left, Right, Top, Bottom }
}
