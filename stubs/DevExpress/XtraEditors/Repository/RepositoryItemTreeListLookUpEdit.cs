// Stand-in for DevExpress RepositoryItemTreeListLookUpEdit: only the members this code calls.
using DevExpress.XtraTreeList;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTreeListLookUpEdit : RepositoryItemLookUpEditBase
    {
        public TreeList TreeList { get; } = new TreeList();
        public bool AutoExpandAllNodes { get; set; } = true;
    }
}
