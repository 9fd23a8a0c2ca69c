// Stand-in for DevExpress BarItemPaintStyle: only the members this code calls.
namespace DevExpress.XtraBars
{
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
}
