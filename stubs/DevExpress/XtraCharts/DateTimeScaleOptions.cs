// Stand-in for DevExpress DateTimeScaleOptions: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class DateTimeScaleOptions : ChartElement
    {
        public DateTimeGridAlignment GridAlignment { get; set; } = DateTimeGridAlignment.Day;
        public DateTimeMeasureUnit MeasureUnit { get; set; } = DateTimeMeasureUnit.Day;
    }
}
