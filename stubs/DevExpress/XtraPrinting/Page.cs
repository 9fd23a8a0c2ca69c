// Stand-in for DevExpress Page: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    // A created page: top-level bricks placed from Origin (in page coordinates), all in Dpi units per inch.
    public class Page
    {
        public BrickCollection Bricks { get; } = new BrickCollection();
        public SizeF PageSize { get; set; } = new SizeF(850f, 1100f);
        public float Dpi { get; set; } = 100f;
        internal PointF Origin { get; set; }
        // The watermark of the report that laid the page out; it stays with the page when the page is added to another report.
        internal Drawing.Watermark Watermark { get; set; }
    }
}
