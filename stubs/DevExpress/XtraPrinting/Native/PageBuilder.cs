// Stand-in for DevExpress PageBuilder: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace DevExpress.XtraPrinting.Native
{
    // Lays blocks of bricks (a band or a table row each, bricks placed relative to the block, in dpi units
    // per inch) down the pages, starting a new page where a block doesn't fit; page header and footer go on
    // every page, each under one container brick, the header first and the footer last. The pages hold
    // their bricks in document units (1/300 inch) from the corner of the page's body: the printable area
    // below the page header (whose container lies above it).
    internal class PageBuilder
    {
        public class Block { public float Height; public List<Brick> Bricks = new List<Brick>(); }
        readonly PageList pages;
        readonly SizeF size;
        readonly RectangleF area;
        readonly float k;
        public Func<Block> PageHeader, PageFooter;
        PSPage page;
        Brick footer;
        float y, contentTop, footerTop;
        public PageBuilder(PageList pages, SizeF size, float dpi, RectangleF area) { this.pages = pages; this.size = size; this.area = area; k = GraphicsUnitConverter.GetDpi(GraphicsUnit.Document) / dpi; }
        public void Add(Block block)
        {
            if (page == null || (y + block.Height > footerTop && y > contentTop)) NewPage();
            Place(block, y);
            y += block.Height;
        }
        public void Finish() { if (page == null) NewPage(); EndPage(); }
        void EndPage() { if (footer != null) page.Bricks.Add(footer); }
        void NewPage()
        {
            if (page != null) EndPage();
            var footerBlock = PageFooter?.Invoke();
            var header = PageHeader?.Invoke();
            y = contentTop = header?.Height ?? 0;
            footerTop = area.Height - (footerBlock?.Height ?? 0);
            page = new PSPage { PageSize = new SizeF(size.Width * k, size.Height * k), Dpi = GraphicsUnitConverter.GetDpi(GraphicsUnit.Document), Origin = new PointF(area.Left * k, (area.Top + contentTop) * k) };
            pages.Add(page);
            if (header != null) page.Bricks.Add(Container(header, 0));
            footer = Container(footerBlock, footerTop);
        }
        void Place(Block block, float top)
        {
            foreach (var b in block.Bricks) { var r = b.Rect; r.Offset(0, top - contentTop); b.Rect = r; ToDocument(b); page.Bricks.Add(b); }
        }
        // A band's bricks under one brick as wide as the printable area, top below the printable area's top.
        Brick Container(Block block, float top)
        {
            if (block == null) return null;
            var container = new Brick { Rect = new RectangleF(0, top - contentTop, area.Width, block.Height) };
            container.Bricks.AddRange(block.Bricks);
            ToDocument(container);
            return container;
        }
        void ToDocument(Brick b)
        {
            b.Rect = new RectangleF(b.Rect.X * k, b.Rect.Y * k, b.Rect.Width * k, b.Rect.Height * k);
            foreach (Brick c in b.Bricks) ToDocument(c);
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
