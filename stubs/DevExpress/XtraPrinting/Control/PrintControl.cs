// Stand-in for DevExpress PrintControl: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Control
{
    // Shows the document's pages as the image export draws them, PageColumns across and one row under
    // the other, scrolling.
    public class PrintControl : ScrollableControl
    {
        const int Gap = 10;
        readonly Dictionary<Page, Bitmap> drawn = new Dictionary<Page, Bitmap>();
        readonly ImageExportOptions options = new ImageExportOptions();
        public PrintControl() { AutoScroll = true; BackColor = SystemColors.AppWorkspace; DoubleBuffered = true; ResizeRedraw = true; }
        public PrintingSystemBase PrintingSystem { get; set; }
        public int PageColumns { get; private set; } = 1;
        public int PageRows { get; private set; } = 1;
        /// <summary>
        /// The rows argument is only stored. OnPaint lays the pages out PageColumns across, at the
        /// image resolution, and scrolls through the rest, while DevExpress fits columns by rows
        /// pages into the view.
        /// </summary>
        public void SetPageView(int columns, int rows) { PageColumns = columns; PageRows = rows; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var pages = PrintingSystem?.Pages ?? new PageList();
            int columns = Math.Max(1, PageColumns), x = Gap, y = Gap, rowHeight = 0, width = 0;
            var shown = new HashSet<Page>();
            for (int i = 0; i < pages.Count; i++)
            {
                if (i > 0 && i % columns == 0) { x = Gap; y += rowHeight + Gap; rowHeight = 0; }
                Page page = pages[i];
                float k = options.Resolution / page.Dpi;
                var r = new Rectangle(x + AutoScrollPosition.X, y + AutoScrollPosition.Y, Math.Max(1, (int)(page.PageSize.Width * k)), Math.Max(1, (int)(page.PageSize.Height * k)));
                if (r.IntersectsWith(ClientRectangle)) shown.Add(page);
                if (r.IntersectsWith(e.ClipRectangle))
                {
                    if (!drawn.TryGetValue(page, out Bitmap bmp)) drawn[page] = bmp = PrintingSystemBase.DrawPage(page, options);
                    e.Graphics.DrawImage(bmp, r.X, r.Y, r.Width, r.Height);
                }
                x += r.Width + Gap; width = Math.Max(width, x); rowHeight = Math.Max(rowHeight, r.Height);
            }
            // Only the pages in view keep their drawing.
            foreach (var page in new List<Page>(drawn.Keys)) if (!shown.Contains(page)) { drawn[page].Dispose(); drawn.Remove(page); }
            var size = new Size(width, y + rowHeight + Gap);
            if (AutoScrollMinSize != size) AutoScrollMinSize = size;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var bmp in drawn.Values) bmp.Dispose();
            base.Dispose(disposing);
        }
    }
}
