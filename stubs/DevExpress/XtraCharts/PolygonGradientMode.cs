// Stand-in for DevExpress PolygonGradientMode: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum PolygonGradientMode { TopToBottom, BottomToTop, LeftToRight, RightToLeft, TopLeftToBottomRight, BottomRightToTopLeft, TopRightToBottomLeft, BottomLeftToTopRight, FromCenter, ToCenter }
}
