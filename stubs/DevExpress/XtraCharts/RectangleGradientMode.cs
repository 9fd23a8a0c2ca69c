// Stand-in for DevExpress RectangleGradientMode: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum RectangleGradientMode { TopToBottom, BottomToTop, LeftToRight, RightToLeft, TopLeftToBottomRight, BottomRightToTopLeft, TopRightToBottomLeft, BottomLeftToTopRight, FromCenterHorizontal, ToCenterHorizontal, FromCenterVertical, ToCenterVertical }
}
