// Stand-in for DevExpress DXMenuItem: only the members this code calls.
using System;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() : this("") { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public string Caption { get; set; }
        public bool BeginGroup { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public System.Drawing.Image Image { get; set; }
        public event EventHandler Click;
        public virtual void OnClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}
