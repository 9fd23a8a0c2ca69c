// Stand-in for DevExpress NumericOptions: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class NumericOptions : ChartElement
    {
        public NumericFormat Format { get; set; } = NumericFormat.General;
        public int Precision { get; set; } = 2;
    }
}
