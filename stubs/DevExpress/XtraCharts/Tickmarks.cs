// Stand-in for DevExpress Tickmarks: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class Tickmarks : ChartElement
    {
        public bool Visible { get; set; } = true;
        public bool MinorVisible { get; set; } = true;
        public int Length { get; set; } = 5;
        public int MinorLength { get; set; } = 2;
    }
}
