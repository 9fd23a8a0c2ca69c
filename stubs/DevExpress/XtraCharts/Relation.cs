// Stand-in for DevExpress Relation: only the members this code calls.
namespace DevExpress.XtraCharts
{
    /// <summary>A link from the point that holds it to ChildPoint.</summary>
    public class Relation : ChartElement
    {
        public Relation() { }
        public Relation(SeriesPoint childPoint) { ChildPoint = childPoint; }
        public SeriesPoint ChildPoint { get; set; }
    }
}
