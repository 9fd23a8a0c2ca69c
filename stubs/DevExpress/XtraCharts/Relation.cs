// Stand-in for DevExpress Relation: only the members this code calls.
namespace DevExpress.XtraCharts
{
    /// <summary>A link between the point that holds it and ChildPoint (a Gantt chart draws a task link from ChildPoint to the holder).</summary>
    public class Relation : ChartElement
    {
        public Relation() { }
        public Relation(SeriesPoint childPoint) { ChildPoint = childPoint; }
        public SeriesPoint ChildPoint { get; set; }
    }
}
