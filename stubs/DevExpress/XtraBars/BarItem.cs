// Stand-in for DevExpress BarItem: only the members this code calls.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class BarItem : Component
    {
        public string Caption { get; set; } = "";
        public string Description { get; set; } = "";
        public int Id { get; set; }
        public string Name { get; set; } = "";
        public string Hint { get; set; } = "";
        public Image Glyph { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public BarItemVisibility Visibility { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarManager Manager { get; set; }
        public event ItemClickEventHandler ItemClick;
        internal virtual void OnClick(BarItemLink link) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
    }
}
