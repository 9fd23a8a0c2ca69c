// Stand-in for DevExpress ToolTipController: only the members this code calls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    // Keeps the texts given per control; hints show through a plain ToolTip.
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }
        public bool AllowHtmlText { get; set; }
        public int AutoPopDelay { get => tip.AutoPopDelay; set => tip.AutoPopDelay = value; }
        public DefaultBoolean CloseOnClick { get; set; }
        public bool Rounded { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipType ToolTipType { get; set; }
        /// <summary>
        /// None of these events is raised here, unlike DevExpress.
        /// </summary>
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public event ToolTipControllerBeforeShowEventHandler BeforeShow;
        public event HyperlinkClickEventHandler HyperlinkClick;
        public void SetToolTip(Control control, string text) => tip.SetToolTip(control, text);
        /// <summary>
        /// Shows only the super tip's ToString text, not the formatted super tip.
        /// </summary>
        public void SetSuperTip(Control control, SuperToolTip superTip) => tip.SetToolTip(control, superTip?.ToString());
        public void ShowHint(string toolTip) => ShowHint(toolTip, Cursor.Position);
        public void ShowHint(string toolTip, Point cursorPosition)
        {
            var f = Form.ActiveForm;
            if (f != null && !string.IsNullOrEmpty(toolTip)) tip.Show(toolTip, f, f.PointToClient(cursorPosition), AutoPopDelay);
        }
        public void HideHint() { var f = Form.ActiveForm; if (f != null) tip.Hide(f); }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }
}
