// Stand-in for DevExpress TreeListHitInfo: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; set; }
        public Nodes.TreeListNode Node { get; set; }
        public Columns.TreeListColumn Column { get; set; }
        public System.Drawing.Rectangle Bounds { get; set; }
    }
}
