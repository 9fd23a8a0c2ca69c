// Stand-in for DevExpress TreeListHandler: only the members this code calls.
namespace DevExpress.XtraTreeList.Handler
{
    public class TreeListHandler
    {
        public TreeListHandler(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; }
    }
}
