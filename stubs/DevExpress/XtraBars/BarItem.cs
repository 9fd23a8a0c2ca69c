// Stand-in for DevExpress BarItem: only the members this code calls.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class BarItem : Component
    {
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility;
        public string Caption { get => caption; set { caption = value; OnChanged(); } }
        public string Description { get; set; } = "";
        public int Id { get; set; }
        public string Name { get; set; } = "";
        /// <summary>
        /// Setting Hint or Glyph raises no Changed, so shown bars keep the old ones; DevExpress
        /// updates them.
        /// </summary>
        public string Hint { get; set; } = "";
        public Image Glyph { get; set; }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public object Tag { get; set; }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; OnChanged(); } }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarManager Manager { get; set; }
        public event ItemClickEventHandler ItemClick;
        internal virtual void OnClick(BarItemLink link) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        // tells the bars that show the item to show it anew
        internal event Action Changed;
        internal void OnChanged() => Changed?.Invoke();
    }
}
