// Stand-in for DevExpress BrickStyle: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public class BrickStyle
    {
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Transparent;
        public Color BorderColor { get; set; } = Color.Black;
        public Font Font { get; set; } = new Font("Arial", 9f);
        public BrickStringFormat StringFormat { get; set; } = new BrickStringFormat();
        public BorderSide Sides { get; set; }
        public float BorderWidth { get; set; } = 1f;
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
    }
}
