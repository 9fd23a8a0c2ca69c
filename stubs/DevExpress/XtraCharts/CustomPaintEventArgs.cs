// Stand-in for DevExpress CustomPaintEventArgs: only the members this code calls.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class CustomPaintEventArgs : EventArgs
    {
        public CustomPaintEventArgs(Graphics graphics, Rectangle bounds) { Graphics = graphics; Bounds = bounds; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
    }
}
