// Stand-in for DevExpress PageArea: only the members this code calls.
using System.Collections.Specialized;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public class PageArea
    {
        public PageArea() { }
        public PageArea(string[] content, Font font, BrickAlignment lineAlignment) { Content.AddRange(content); Font = font; LineAlignment = lineAlignment; }
        public StringCollection Content { get; } = new StringCollection();
        public Font Font { get; set; } = new Font("Tahoma", 8f);
        public BrickAlignment LineAlignment { get; set; } = BrickAlignment.Near;
    }
}
