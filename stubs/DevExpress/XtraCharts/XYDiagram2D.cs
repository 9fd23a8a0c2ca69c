// Stand-in for DevExpress XYDiagram2D: only the members this code calls.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// A 2D XY diagram. It draws nothing; its coordinate conversions map the axes' visual ranges
    /// linearly onto the chart's client area less Margins (arguments run down when rotated).
    /// </summary>
    public class XYDiagram2D : Diagram
    {
        public RectangleIndents Margins { get; private set; } = new RectangleIndents();
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisYScrolling { get; set; }
        public bool EnableAxisXZooming { get; set; }
        public bool EnableAxisYZooming { get; set; }
        public XYDiagramDefaultPane DefaultPane { get; } = new XYDiagramDefaultPane();
        public override object Clone()
        {
            XYDiagram2D clone = (XYDiagram2D)base.Clone();
            clone.Margins = (RectangleIndents)Margins.Clone();
            return clone;
        }
        internal virtual Axis2D ArgumentAxis => null;
        internal virtual Axis2D ValueAxis => null;
        internal virtual bool IsRotated => false;

        Rectangle Plot
        {
            get
            {
                Rectangle b = Chart?.Bounds ?? Rectangle.Empty;
                return Rectangle.FromLTRB(b.Left + Margins.Left, b.Top + Margins.Top, b.Right - Margins.Right, b.Bottom - Margins.Bottom);
            }
        }
        static double Fraction(Axis2D axis, object v)
        {
            double min = axis.VisualRange.MinValueInternal, max = axis.VisualRange.MaxValueInternal;
            return max == min ? 0 : (axis.ToInternal(v) - min) / (max - min);
        }
        static double Value(Axis2D axis, double fraction) => axis.VisualRange.MinValueInternal + fraction * (axis.VisualRange.MaxValueInternal - axis.VisualRange.MinValueInternal);

        public ControlCoordinates DiagramToPoint(object argument, object value) => DiagramToPoint(argument, value, ArgumentAxis, ValueAxis);
        public ControlCoordinates DiagramToPoint(object argument, object value, Axis2D axisX, Axis2D axisY)
        {
            Rectangle r = Plot;
            double a = Fraction(axisX, argument), v = Fraction(axisY, value);
            return new ControlCoordinates(IsRotated
                ? new Point(r.Left + (int)Math.Round(v * r.Width), r.Top + (int)Math.Round(a * r.Height))
                : new Point(r.Left + (int)Math.Round(a * r.Width), r.Bottom - (int)Math.Round(v * r.Height)));
        }
        public DiagramCoordinates PointToDiagram(Point p)
        {
            Rectangle r = Plot;
            if (!r.Contains(p)) return new DiagramCoordinates();
            double a = IsRotated ? (p.Y - r.Top) / (double)r.Height : (p.X - r.Left) / (double)r.Width;
            double v = IsRotated ? (p.X - r.Left) / (double)r.Width : (r.Bottom - p.Y) / (double)r.Height;
            return new DiagramCoordinates(ArgumentAxis, ValueAxis, Value(ArgumentAxis, a), Value(ValueAxis, v));
        }
    }
}
