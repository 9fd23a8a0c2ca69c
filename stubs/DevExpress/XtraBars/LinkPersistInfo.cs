// Stand-in for DevExpress LinkPersistInfo: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) : this(item) { BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item) { UserDefine = userDefine; PaintStyle = paintStyle; }
        /// <summary>
        /// keyTip, mostRecentlyUsed, visible, glyph and dropDownKeyTip are ignored, so visible
        /// false hides no link here, unlike DevExpress.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string keyTip, bool beginGroup, bool mostRecentlyUsed, bool visible, int width,
            Image glyph = null, BarItemPaintStyle paintStyle = BarItemPaintStyle.Standard, string caption = null, string dropDownKeyTip = null) : this(item, beginGroup)
        { UserDefine = userDefine; Width = width; PaintStyle = paintStyle; Caption = caption; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
        public BarLinkUserDefines UserDefine { get; }
        public BarItemPaintStyle PaintStyle { get; }
        public int Width { get; }
        public string Caption { get; }
    }
}
