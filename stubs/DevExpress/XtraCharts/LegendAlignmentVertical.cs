// Stand-in for DevExpress LegendAlignmentVertical: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum LegendAlignmentVertical { TopOutside, Top, Center, Bottom, BottomOutside }
}
