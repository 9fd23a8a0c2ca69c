// Stand-in for DevExpress Brick: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    // Rect is relative to the parent brick; a page's bricks are placed from the page's Origin.
    public class Brick
    {
        public virtual RectangleF Rect { get; set; }
        public object Value { get; set; }
        public BrickCollection Bricks { get; } = new BrickCollection();
    }
}
