// Stand-in for DevExpress Band: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraReports.UI
{
    public abstract class Band : XRControl
    {
        protected Band() { BoundsF = new System.Drawing.RectangleF(0, 0, 0, 100); }
        public abstract BandKind BandKind { get; }
        public bool PageBreak { get; set; }
        static float Bottom(Brick b) => b.Rect.Y + Math.Max(b.Rect.Height, b.Bricks.Select(Bottom).DefaultIfEmpty(0).Max());
        // The band as blocks: one with its plain controls (as high as the band, or up to its first
        // container), then the blocks of its containers, each at the container's left.
        internal virtual IEnumerable<PageBuilder.Block> GetBlocks(PrintingSystemBase ps, float dpi, float width)
        {
            if (!Visible) yield break;
            var containers = new List<KeyValuePair<XRControl, List<PageBuilder.Block>>>();
            foreach (XRControl c in Controls)
            {
                var blocks = c.Visible ? c.CreateBlocks(ps, dpi, width - c.LeftF) : null;
                if (blocks != null) containers.Add(new KeyValuePair<XRControl, List<PageBuilder.Block>>(c, blocks));
            }
            var first = new PageBuilder.Block();
            foreach (XRControl c in Controls)
                if (!containers.Any(x => x.Key == c)) { var b = c.CreateBrickTree(ps); if (b != null) first.Bricks.Add(b); }
            // A band grows to hold its controls' bricks.
            first.Height = containers.Count > 0 ? containers.Min(x => x.Key.TopF) : Math.Max(HeightF, first.Bricks.Select(Bottom).DefaultIfEmpty(0).Max());
            yield return first;
            foreach (var x in containers)
                foreach (var block in x.Value)
                {
                    foreach (var b in block.Bricks) { var r = b.Rect; r.Offset(x.Key.LeftF, 0); b.Rect = r; }
                    yield return block;
                }
        }
    }
}
