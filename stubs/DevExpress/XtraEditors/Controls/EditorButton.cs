// Stand-in for DevExpress EditorButton: only the members this code calls.
using System.Drawing;
using DevExpress.Utils;
namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        /// <summary>
        /// The imageLocation, superTip and enableImageTransparency arguments are ignored, unlike
        /// DevExpress, which applies them to the button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, appearance, shortcut, toolTip) { Image = image; Tag = tag; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, AppearanceObject appearance, KeyShortcut shortcut, string toolTip)
            : this(kind, caption, width, enabled, visible, isLeft, (EditorButtonImageOptions)null, shortcut, toolTip) { Appearance.Assign(appearance); }
        /// <summary>
        /// The imageOptions and shortcut arguments are ignored here, unlike DevExpress, which keeps
        /// them on the button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut, string toolTip)
        { Kind = kind; Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; ToolTip = toolTip; }
        public ButtonPredefines Kind { get; set; } = ButtonPredefines.Ellipsis;
        public string Caption { get; set; } = "";
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool IsLeft { get; set; }
        public bool IsDefaultButton { get; set; }
        public string ToolTip { get; set; } = "";
        public object Tag { get; set; }
        public Image Image { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
