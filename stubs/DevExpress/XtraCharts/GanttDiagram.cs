// Stand-in for DevExpress GanttDiagram: only the members this code calls.
namespace DevExpress.XtraCharts
{
    /// <summary>Rotated XY diagram: arguments (tasks) on the vertical axis, dates on the horizontal one.</summary>
    public class GanttDiagram : XYDiagram
    {
        public GanttDiagram() { Rotated = true; }
    }
}
