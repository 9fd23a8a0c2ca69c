// Stand-in for DevExpress TreeListNodes: only the members this code calls.
using System.Collections.ObjectModel;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : Collection<TreeListNode>
    {
        public TreeListNodes(TreeList treeList, TreeListNode parentNode) { TreeList = treeList; ParentNode = parentNode; }
        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public TreeListNode FirstNode => Count > 0 ? this[0] : null;
    }
}
