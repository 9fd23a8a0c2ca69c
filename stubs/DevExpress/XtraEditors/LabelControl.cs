// Stand-in for DevExpress LabelControl: only the members this code calls.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        /// <summary>
        /// Only stored: this label draws no HTML and never raises HyperlinkClick, unlike
        /// DevExpress.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public new LabelAutoSizeMode AutoSizeMode { get; set; }
        public new BorderStyles BorderStyle { get; set; }
        public object HtmlImages { get; set; }
        public event HyperlinkClickEventHandler HyperlinkClick;
        public string ToolTip { get; set; } = "";
        public string ToolTipTitle { get; set; } = "";
        public ToolTipIconType ToolTipIconType { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public SuperToolTip SuperTip { get; set; }
    }
}
