// Stand-in for DevExpress RangeBarSeriesLabel: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class RangeBarSeriesLabel : SeriesLabelBase
    {
        public int Indent { get; set; } = 2;
        public int MaxLineCount { get; set; }
        public int MaxWidth { get; set; }
        public int ResolveOverlappingMinIndent { get; set; } = -1;
    }
}
