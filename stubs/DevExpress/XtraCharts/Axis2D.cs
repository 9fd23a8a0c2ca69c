// Stand-in for DevExpress Axis2D: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// An axis of a 2D XY diagram. It converts axis values to internal numbers (dates as OLE
    /// dates of the start of their measure unit, categories as their index) for the diagram's
    /// coordinate conversions and drawing; not set, its ranges fit the points of the series on it.
    /// </summary>
    public class Axis2D : ChartElementNamed
    {
        internal XYDiagram2D Diagram;
        internal readonly bool IsArgumentAxis;
        internal Axis2D(bool isArgumentAxis)
        {
            IsArgumentAxis = isArgumentAxis;
            WholeRange = new AxisRange(this, null);
            Range = new AxisRange(this, WholeRange);
            VisualRange = new AxisRange(this, Range);
        }
        public AxisRange WholeRange { get; }
        public AxisRange Range { get; }
        public AxisRange VisualRange { get; }
        public ConstantLineCollection ConstantLines { get; } = new ConstantLineCollection();
        public StripCollection Strips { get; } = new StripCollection();
        public CustomAxisLabelCollection CustomLabels { get; } = new CustomAxisLabelCollection();
        public DateTimeScaleOptions DateTimeScaleOptions { get; } = new DateTimeScaleOptions();
        public DateTimeMeasureUnit DateTimeMeasureUnit { get => DateTimeScaleOptions.MeasureUnit; set => DateTimeScaleOptions.MeasureUnit = value; }
        public NumericOptions NumericOptions { get; } = new NumericOptions();
        public GridLines GridLines { get; } = new GridLines();
        public Tickmarks Tickmarks { get; } = new Tickmarks();
        public AxisLabel Label { get; } = new AxisLabel();
        public AxisTitle Title { get; } = new AxisTitle();
        public bool Interlaced { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public string VisibleInPanesSerializable { get; set; } = "-1";
        public AxisAlignment Alignment { get; set; } = AxisAlignment.Near;
        public int MinorCount { get; set; } = 2;
        public int Thickness { get; set; } = 1;
        public bool Reverse { get; set; }

        /// <summary>The shown series on this axis: all of them on an argument axis, those whose values it carries on a value axis.</summary>
        IEnumerable<Series> AxisSeries => Diagram?.Chart == null ? Enumerable.Empty<Series>() : Diagram.Chart.Shown.Where(s => IsArgumentAxis || Diagram.AxisYOf(s) == this);
        IEnumerable<object> AxisObjects => IsArgumentAxis ? AxisSeries.SelectMany(s => s.Points).Select(p => p.ArgumentObject) : AxisSeries.SelectMany(s => s.Points).SelectMany(p => p.RawValues);
        ScaleType Scale
        {
            get
            {
                Series first = AxisSeries.FirstOrDefault();
                ScaleType scale = first == null ? ScaleType.Auto : IsArgumentAxis ? first.ArgumentScaleType : first.ValueScaleType;
                if (scale != ScaleType.Auto) return scale;
                object sample = AxisObjects.FirstOrDefault(o => o != null && !(o is DBNull));
                return sample is DateTime ? ScaleType.DateTime : sample is string ? ScaleType.Qualitative : ScaleType.Numerical;
            }
        }
        List<string> Categories => AxisObjects.Where(o => o != null && !(o is DBNull)).Select(o => Convert.ToString(o)).Distinct().ToList();

        internal double ToInternal(object value)
        {
            if (value is string s && Scale == ScaleType.Qualitative)
            {
                int index = Categories.IndexOf(s);
                if (index >= 0) return index;
            }
            return SeriesPoint.ToDouble(value is DateTime d ? UnitStart(d) : value);
        }
        /// <summary>The start of a date's measure unit (month, quarter, year), where a date-time axis places it; on a day or week scale a date stays as it is.</summary>
        DateTime UnitStart(DateTime d)
        {
            switch (DateTimeScaleOptions.MeasureUnit)
            {
                case DateTimeMeasureUnit.Month: return new DateTime(d.Year, d.Month, 1);
                case DateTimeMeasureUnit.Quarter: return new DateTime(d.Year, (d.Month - 1) / 3 * 3 + 1, 1);
                case DateTimeMeasureUnit.Year: return new DateTime(d.Year, 1, 1);
                default: return d;
            }
        }
        internal object FromInternal(double value)
        {
            switch (Scale)
            {
                case ScaleType.DateTime: return DateTime.FromOADate(value);
                case ScaleType.Qualitative:
                    List<string> categories = Categories;
                    return categories.Count == 0 ? null : categories[Math.Max(0, Math.Min(categories.Count - 1, (int)Math.Round(value)))];
                default: return value;
            }
        }
        /// <summary>The extent of the data: arguments with half their spacing on each side (room for bars), numerical values (and the stacks' sums) with their zero level.</summary>
        internal double AutoInternal(bool isMax)
        {
            if (Scale == ScaleType.Qualitative) return isMax ? Categories.Count - 0.5 : -0.5;
            double[] values = AxisObjects.Select(ToInternal).Concat(IsArgumentAxis ? Enumerable.Empty<double>() : Stacks).Where(v => !double.IsNaN(v)).ToArray();
            if (values.Length == 0) return isMax ? 1 : 0;
            if (!IsArgumentAxis && Scale == ScaleType.Numerical && WholeRange.AlwaysShowZeroLevel) values = values.Concat(new[] { 0d }).ToArray();
            double margin = IsArgumentAxis ? Spacing / 2 : 0;
            return isMax ? values.Max() + margin : values.Min() - margin;
        }
        /// <summary>The tops of the stacked bars on a value axis, as the chart stacks them: per argument, the sum of its stacked points' positive values and that of its negative ones.</summary>
        IEnumerable<double> Stacks => AxisSeries.Where(s => s.View is StackedBarSeriesView).SelectMany(s => s.Points).Where(p => p.RawValues.Length > 0)
            .Select(p => new { At = Diagram.ArgumentAxis.ToInternal(p.ArgumentObject), Value = SeriesPoint.ToDouble(p.RawValues[0]) }).Where(p => !double.IsNaN(p.At) && !double.IsNaN(p.Value))
            .GroupBy(p => (p.At, p.Value < 0)).Select(g => g.Sum(p => p.Value));
        /// <summary>The smallest distance between two arguments (1 for categories or a single argument): the room a bar has.</summary>
        internal double Spacing
        {
            get
            {
                if (Scale == ScaleType.Qualitative) return 1;
                double[] values = AxisObjects.Select(ToInternal).Where(v => !double.IsNaN(v)).Distinct().OrderBy(v => v).ToArray();
                return values.Zip(values.Skip(1), (a, b) => b - a).DefaultIfEmpty(1).Min();
            }
        }
        /// <summary>The categories of a qualitative axis (none on other axes).</summary>
        internal List<string> CategoryNames => Scale == ScaleType.Qualitative ? Categories : new List<string>();
    }
}
