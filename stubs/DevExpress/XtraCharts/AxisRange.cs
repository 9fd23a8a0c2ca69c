// Stand-in for DevExpress AxisRange: only the members this code calls.
namespace DevExpress.XtraCharts
{
    /// <summary>
    /// An axis range. Values not set fall back (visual range to the axis Range, that to the whole
    /// range, that to the extent of the data), so reading them always gives the range in use.
    /// Internal values give the range as shown: those of a range set by values keep its side margins.
    /// </summary>
    public class AxisRange : ChartElement
    {
        readonly Axis2D axis;
        readonly AxisRange fallback;
        object min, max;
        double? minInternal, maxInternal;
        AxisRange scrollingRange;
        internal AxisRange(Axis2D axis, AxisRange fallback) { this.axis = axis; this.fallback = fallback; }
        internal bool IsSet => min != null || minInternal.HasValue;

        // A range set anew redraws the chart.
        public object MinValue { get => Get(min, minInternal, false); set { min = value; minInternal = null; axis.Diagram?.Chart?.Invalidate(); } }
        public object MaxValue { get => Get(max, maxInternal, true); set { max = value; maxInternal = null; axis.Diagram?.Chart?.Invalidate(); } }
        public double MinValueInternal { get => GetInternal(min, minInternal, false); set { minInternal = value; min = null; axis.Diagram?.Chart?.Invalidate(); } }
        public double MaxValueInternal { get => GetInternal(max, maxInternal, true); set { maxInternal = value; max = null; axis.Diagram?.Chart?.Invalidate(); } }
        public void SetMinMaxValues(object minValue, object maxValue) { MinValue = minValue; MaxValue = maxValue; }
        public void SetInternalMinMaxValues(double minValue, double maxValue) { MinValueInternal = minValue; MaxValueInternal = maxValue; }

        object Get(object value, double? internalValue, bool isMax) =>
            value ?? (internalValue.HasValue ? axis.FromInternal(internalValue.Value) : fallback != null ? (isMax ? fallback.MaxValue : fallback.MinValue) : axis.FromInternal(axis.AutoInternal(isMax)));
        double GetInternal(object value, double? internalValue, bool isMax) =>
            internalValue ?? (value != null ? axis.ToInternal(value) + (isMax ? SideMargin : -SideMargin) : fallback != null ? (isMax ? fallback.MaxValueInternal : fallback.MinValueInternal) : axis.AutoInternal(isMax));

        public bool Auto { get; set; } = true;
        public bool AutoSideMargins { get; set; } = true;
        public double SideMarginsValue { get; set; }
        public bool SideMarginsEnabled { get; set; } = true;
        public bool AlwaysShowZeroLevel { get; set; } = true;
        /// <summary>The room on each side of an argument axis' range: half the arguments' spacing (SideMarginsValue when not automatic), so that the bars at its ends show whole.</summary>
        double SideMargin => !axis.IsArgumentAxis || !SideMarginsEnabled ? 0 : AutoSideMargins ? axis.Spacing / 2 : SideMarginsValue;
        public AxisRange ScrollingRange => scrollingRange ?? (scrollingRange = new AxisRange(axis, this));
    }
}
