// Stand-in for DevExpress PageBuilder: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace DevExpress.XtraPrinting.Native
{
    // Lays blocks of bricks (a band or a table row each, bricks placed relative to the block) down the
    // pages, starting a new page where a block doesn't fit; page header and footer go on every page.
    internal class PageBuilder
    {
        public class Block { public float Height; public List<Brick> Bricks = new List<Brick>(); }
        readonly PageList pages;
        readonly SizeF size;
        readonly float dpi;
        readonly RectangleF area;
        public Func<Block> PageHeader, PageFooter;
        PSPage page;
        float y, contentTop, footerTop;
        public PageBuilder(PageList pages, SizeF size, float dpi, RectangleF area) { this.pages = pages; this.size = size; this.dpi = dpi; this.area = area; }
        public void Add(Block block)
        {
            if (page == null || (y + block.Height > footerTop && y > contentTop)) NewPage();
            Place(block, y);
            y += block.Height;
        }
        public void Finish() { if (page == null) NewPage(); }
        void NewPage()
        {
            page = new PSPage { PageSize = size, Dpi = dpi };
            pages.Add(page);
            y = area.Top;
            var footer = PageFooter?.Invoke();
            footerTop = area.Bottom - (footer?.Height ?? 0);
            if (footer != null) Place(footer, footerTop);
            var header = PageHeader?.Invoke();
            if (header != null) { Place(header, y); y += header.Height; }
            contentTop = y;
        }
        void Place(Block block, float top)
        {
            foreach (var b in block.Bricks) { var r = b.Rect; r.Offset(area.Left, top); b.Rect = r; page.Bricks.Add(b); }
        }
        // The paper size in hundredths of an inch.
        public static SizeF GetPageSize(PaperKind kind, bool landscape)
        {
            SizeF s;
            switch (kind)
            {
                case PaperKind.Letter: s = new SizeF(850, 1100); break;
                case PaperKind.Legal: s = new SizeF(850, 1400); break;
                case PaperKind.A3: s = new SizeF(1169, 1654); break;
                case PaperKind.A5: s = new SizeF(583, 827); break;
                case PaperKind.Tabloid: s = new SizeF(1100, 1700); break;
                default: s = new SizeF(827, 1169); break;
            }
            return landscape ? new SizeF(s.Height, s.Width) : s;
        }
    }
}
