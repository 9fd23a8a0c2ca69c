// Stand-in for DevExpress VisualBrick: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public class VisualBrick : Brick
    {
        public VisualBrick() { }
        public VisualBrick(IBrickOwner brickOwner) { BrickOwner = brickOwner; }
        public IBrickOwner BrickOwner { get; }
        public virtual string Text { get; set; } = "";
        public BrickStyle Style { get; set; } = new BrickStyle();
        public Color BackColor { get => Style.BackColor; set => Style.BackColor = value; }
        public Color BorderColor { get => Style.BorderColor; set => Style.BorderColor = value; }
        public float BorderWidth { get => Style.BorderWidth; set => Style.BorderWidth = value; }
        public BorderSide Sides { get => Style.Sides; set => Style.Sides = value; }
        public BrickBorderStyle BorderStyle { get; set; }
        public PaddingInfo Padding { get => Style.Padding; set => Style.Padding = value; }
    }
}
