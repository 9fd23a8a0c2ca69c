// Stand-in for DevExpress FillStyleBase: only the members this code calls.
namespace DevExpress.XtraCharts
{
    /// <summary>Fill mode plus the options object that goes with it (gradient or hatch colours).</summary>
    public class FillStyleBase : ChartElement
    {
        FillMode fillMode = FillMode.Empty;
        public FillMode FillMode
        {
            get => fillMode;
            set { fillMode = value; Options = value == FillMode.Gradient ? CreateGradientOptions() : value == FillMode.Hatch ? new HatchFillOptions() : new FillOptionsBase(); }
        }
        public FillOptionsBase Options { get; set; } = new FillOptionsBase();
        internal virtual FillOptionsBase CreateGradientOptions() => new RectangleGradientFillOptions();
    }
}
