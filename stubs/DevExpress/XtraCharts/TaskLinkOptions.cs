// Stand-in for DevExpress TaskLinkOptions: only the members this code calls.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class TaskLinkOptions : ChartElement
    {
        public int ArrowHeight { get; set; } = 5;
        public int ArrowWidth { get; set; } = 7;
        public int Thickness { get; set; } = 2;
        public Color Color { get; set; } = Color.Empty;
        public TaskLinkColorSource ColorSource { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>A link from one place to another: a line with an arrow head (ArrowWidth across, ArrowHeight long) at the second, Thickness wide, in Color (the owner's with the owner as colour source).</summary>
        internal void Draw(Graphics graphics, PointF from, PointF to, Color ownerColor)
        {
            float length = (float)Math.Sqrt((to.X - from.X) * (to.X - from.X) + (to.Y - from.Y) * (to.Y - from.Y)), half = ArrowWidth / 2f;
            if (length == 0) return;
            float dx = (to.X - from.X) / length, dy = (to.Y - from.Y) / length;
            PointF foot = new PointF(to.X - dx * ArrowHeight, to.Y - dy * ArrowHeight);
            Color color = ColorSource == TaskLinkColorSource.Specified ? Color : ownerColor;
            using (Pen pen = new Pen(color, Thickness)) graphics.DrawLine(pen, from, foot);
            using (SolidBrush brush = new SolidBrush(color))
                graphics.FillPolygon(brush, new[] { to, new PointF(foot.X - dy * half, foot.Y + dx * half), new PointF(foot.X + dy * half, foot.Y - dx * half) });
        }
    }
}
