// Stand-in for DevExpress RangeControlPaintEventArgs: only the members this code calls.
using System;
using System.Drawing;
namespace DevExpress.XtraEditors
{
    public class RangeControlPaintEventArgs : EventArgs
    {
        public RangeControlPaintEventArgs(RangeControl rangeControl, Graphics graphics, Rectangle contentBounds) { RangeControl = rangeControl; Graphics = graphics; ContentBounds = contentBounds; }
        public RangeControl RangeControl { get; }
        public Graphics Graphics { get; }
        public Rectangle ContentBounds { get; }
        // x of a normalized value within the visible part of the content
        public int CalcX(double normalizedValue) => ContentBounds.X + (int)((normalizedValue - RangeControl.VisibleRangeStartPosition) / RangeControl.VisibleRangeWidth * ContentBounds.Width);
    }
}
