// Stand-in for DevExpress TextBrick: only the members this code calls.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraPrinting
{
    public class TextBrick : VisualBrick
    {
        public TextBrick() { }
        public TextBrick(IBrickOwner brickOwner) : base(brickOwner) { }
        public Font Font { get => Style.Font; set => Style.Font = value; }
        public Color ForeColor { get => Style.ForeColor; set => Style.ForeColor = value; }
        public BrickStringFormat StringFormat { get => Style.StringFormat; set => Style.StringFormat = value; }
        public HorzAlignment HorzAlignment { get; set; }
        public VertAlignment VertAlignment { get; set; }
    }
}
