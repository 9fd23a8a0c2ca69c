// Stand-in for DevExpress BarLinkUserDefines: only the members this code calls.
namespace DevExpress.XtraBars
{
    [System.Flags]
    public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, KeyTip = 16 }
}
