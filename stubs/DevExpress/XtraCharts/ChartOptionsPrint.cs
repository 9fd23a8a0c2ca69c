// Stand-in for DevExpress ChartOptionsPrint: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class ChartOptionsPrint : ChartElement
    {
        public Printing.PrintSizeMode SizeMode { get; set; } = Printing.PrintSizeMode.None;
    }
}
