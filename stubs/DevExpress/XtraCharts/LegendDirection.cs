// Stand-in for DevExpress LegendDirection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum LegendDirection { TopToBottom, BottomToTop, LeftToRight, RightToLeft }
}
