// Stand-in for DevExpress TaskLink: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class TaskLink : Relation
    {
        public TaskLink() { }
        public TaskLink(SeriesPoint childPoint) : base(childPoint) { }
        public TaskLink(SeriesPoint childPoint, TaskLinkType linkType) : base(childPoint) { LinkType = linkType; }
        public TaskLinkType LinkType { get; set; }
    }
}
