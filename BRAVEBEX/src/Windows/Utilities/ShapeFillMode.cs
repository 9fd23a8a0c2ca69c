namespace BRAVEBEX.Windows.Utilities
{
    /// <summary>
    /// How a shape's area is filled: its plain fill colour, a gradient between its two colours, or a hatch.
    /// </summary>
    public enum ShapeFillMode
    {
        UserFill,
        Gradient,
        Hatch
    }

    /// <summary>
    /// Direction of a shape's gradient fill.
    /// </summary>
    public enum PolygonGradientMode
    {
        TopToBottom,
        BottomToTop,
        LeftToRight,
        RightToLeft,
        TopLeftToBottomRight,
        TopRightToBottomLeft,
        BottomLeftToTopRight,
        BottomRightToTopLeft,
        ForwardDiagonal
    }
}
