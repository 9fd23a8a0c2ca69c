// Stand-in for DevExpress LegendAlignmentHorizontal: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum LegendAlignmentHorizontal { LeftOutside, Left, Center, Right, RightOutside }
}
