// Stand-in for DevExpress ToolTipControlInfo: only the members this code calls.
using System.Drawing;

namespace DevExpress.Utils
{
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public ToolTipControlInfo(object obj, string text, string title, bool immediateToolTip, ToolTipIconType iconType) : this(obj, text, title) { ImmediateToolTip = immediateToolTip; IconType = iconType; }
        public ToolTipControlInfo(object obj, string text, string title, bool immediateToolTip, ToolTipIconType iconType, DefaultBoolean allowHtmlText) : this(obj, text, title, immediateToolTip, iconType) { AllowHtmlText = allowHtmlText; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public bool ImmediateToolTip { get; set; }
        public ToolTipIconType IconType { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public Point ToolTipPosition { get; set; }
    }
}
