// Stand-in for DevExpress ContextItem: only the members this code calls.
using System;

namespace DevExpress.Utils
{
    public class ContextItem
    {
        public ContextItemAlignment Alignment { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public AppearanceObject AppearanceHover { get; } = new AppearanceObject();
        public AppearanceObject AppearanceNormal { get; } = new AppearanceObject();
        public System.Drawing.Image Glyph { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool ShowToolTips { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        /// <summary>
        /// Nothing here raises Click, unlike DevExpress, which raises it on a click.
        /// </summary>
        public event ContextItemClickEventHandler Click;
    }
}
