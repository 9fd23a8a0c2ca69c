// Stand-in for DevExpress ToolTipLocation: only the members this code calls.
namespace DevExpress.Utils
{
    public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }
}
