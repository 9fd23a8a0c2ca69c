// Stand-in for DevExpress XYDiagram2D: only the members this code calls.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// A 2D XY diagram. Its coordinate conversions map the axes' visual ranges linearly onto its
    /// pane (arguments run down when rotated); the chart draws its series there.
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

        /// <summary>The axis that carries a series' values (the diagram's value axis here).</summary>
        internal virtual Axis2D AxisYOf(Series series) => ValueAxis;

        /// <summary>The pane: the chart's client area less Margins and less the room the diagram keeps above (6 px) and below (8 px) its pane, as the callers lay the pane's rows out.</summary>
        internal Rectangle Plot
        {
            get
            {
                Rectangle b = Chart?.Bounds ?? Rectangle.Empty;
                return Rectangle.FromLTRB(b.Left + Margins.Left, b.Top + Margins.Top + 6, b.Right - Margins.Right, b.Bottom - Margins.Bottom - 8);
            }
        }
        static double Fraction(Axis2D axis, double v)
        {
            double min = axis.VisualRange.MinValueInternal, max = axis.VisualRange.MaxValueInternal;
            return max == min ? 0 : (v - min) / (max - min);
        }
        static double Value(Axis2D axis, double fraction) => axis.VisualRange.MinValueInternal + fraction * (axis.VisualRange.MaxValueInternal - axis.VisualRange.MinValueInternal);

        public ControlCoordinates DiagramToPoint(object argument, object value) => DiagramToPoint(argument, value, ArgumentAxis, ValueAxis);
        public ControlCoordinates DiagramToPoint(object argument, object value, Axis2D axisX, Axis2D axisY) =>
            new ControlCoordinates(Point.Round(Place(axisX, axisX.ToInternal(argument), axisY, axisY.ToInternal(value))));
        /// <summary>Where an argument and a value (internal numbers of their axes) lie on the control.</summary>
        internal PointF Place(Axis2D axisX, double argument, Axis2D axisY, double value)
        {
            Rectangle r = Plot;
            double a = Fraction(axisX, argument), v = Fraction(axisY, value);
            return IsRotated ? new PointF(r.Left + (float)(v * r.Width), r.Top + (float)(a * r.Height)) : new PointF(r.Left + (float)(a * r.Width), r.Bottom - (float)(v * r.Height));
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
