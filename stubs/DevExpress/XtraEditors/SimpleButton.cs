// Stand-in for DevExpress SimpleButton: only the members this code calls.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors
{
    /// <summary>
    /// ToolTip, SuperTip, Appearance and the HTML flags are only stored in this stub; DevExpress
    /// SimpleButton shows and applies them.
    /// </summary>
    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public BorderStyles ButtonStyle { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public IStyleController StyleController { get; set; }
        public string ToolTip { get; set; } = "";
        public string ToolTipTitle { get; set; } = "";
        public ToolTipController ToolTipController { get; set; }
        public SuperToolTip SuperTip { get; set; }
    }
}
