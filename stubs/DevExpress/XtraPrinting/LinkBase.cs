// Stand-in for DevExpress LinkBase: only the members this code calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraPrinting
{
    public class LinkBase : Component
    {
        public LinkBase() : this(new PrintingSystem()) { }
        public LinkBase(PrintingSystemBase ps) { PrintingSystem = ps; }
        public PrintingSystemBase PrintingSystem { get; set; }
        public bool Landscape { get; set; }
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        internal virtual IEnumerable<PageBuilder.Block> GetBlocks(float width) => Enumerable.Empty<PageBuilder.Block>();
        // Lays the link's content onto PrintingSystem's pages.
        public virtual void CreateDocument()
        {
            PrintingSystem.Pages.Clear();
            SizeF size = PageBuilder.GetPageSize(PaperKind, Landscape);
            var area = new RectangleF(Margins.Left, Margins.Top, size.Width - Margins.Left - Margins.Right, size.Height - Margins.Top - Margins.Bottom);
            var builder = new PageBuilder(PrintingSystem.Pages, size, 100f, area);
            foreach (var block in GetBlocks(area.Width)) builder.Add(block);
            builder.Finish();
        }
        public void CreateDocument(PrintingSystemBase ps) { PrintingSystem = ps; CreateDocument(); }
    }
}
