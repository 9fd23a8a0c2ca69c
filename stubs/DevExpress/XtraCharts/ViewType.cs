// Stand-in for DevExpress ViewType: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar, StackedBar, FullStackedBar, Point, Line, StepLine, Spline, Area, StackedArea, Pie, Doughnut, SideBySideRangeBar, OverlappedRangeBar, Gantt, SideBySideGantt, Bar3D, Pie3D, Line3D, Area3D }
}
