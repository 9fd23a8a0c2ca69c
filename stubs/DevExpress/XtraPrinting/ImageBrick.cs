// Stand-in for DevExpress ImageBrick: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public class ImageBrick : VisualBrick
    {
        public ImageBrick() { }
        public ImageBrick(IBrickOwner brickOwner) : base(brickOwner) { }
        public Image Image { get; set; }
    }
}
