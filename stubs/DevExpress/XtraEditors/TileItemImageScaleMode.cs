// Stand-in for DevExpress TileItemImageScaleMode: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public enum TileItemImageScaleMode { Default, NoScale, Stretch, ZoomInside, ZoomOutside, Squeeze, StretchHorizontal, StretchVertical }
}
