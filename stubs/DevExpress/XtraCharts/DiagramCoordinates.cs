// Stand-in for DevExpress DiagramCoordinates: only the members this code calls.
using System;

namespace DevExpress.XtraCharts
{
    /// <summary>Axis values under a point of the diagram; IsEmpty when the point is outside it.</summary>
    public class DiagramCoordinates
    {
        readonly double argument, value;
        public DiagramCoordinates() { IsEmpty = true; }
        internal DiagramCoordinates(Axis2D axisX, Axis2D axisY, double argument, double value) { AxisX = axisX; AxisY = axisY; this.argument = argument; this.value = value; }
        public bool IsEmpty { get; }
        public Axis2D AxisX { get; }
        public Axis2D AxisY { get; }
        public double NumericalArgument => argument;
        public double NumericalValue => value;
        public DateTime DateTimeArgument => ToDate(argument);
        public DateTime DateTimeValue => ToDate(value);
        public string QualitativeArgument => IsEmpty ? "" : Convert.ToString(AxisX.FromInternal(argument));
        static DateTime ToDate(double d) => d > -657435 && d < 2958466 ? DateTime.FromOADate(d) : DateTime.MinValue;
    }
}
