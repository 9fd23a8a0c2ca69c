// Stand-in for DevExpress Watermark: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraPrinting.Drawing
{
    public class Watermark
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Verdana", 36f);
        public Color ForeColor { get; set; } = Color.Red;
        public int TextTransparency { get; set; } = 50;
        public bool ShowBehind { get; set; } = true;
        public Image Image { get; set; }
        public void CopyFrom(Watermark watermark) { Text = watermark.Text; Font = watermark.Font; ForeColor = watermark.ForeColor; TextTransparency = watermark.TextTransparency; ShowBehind = watermark.ShowBehind; Image = watermark.Image; }
    }
}
