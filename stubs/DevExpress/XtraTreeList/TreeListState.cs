// Stand-in for DevExpress TreeListState: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public enum TreeListState { Regular, Editing, ColumnDragging, NodeDragging }
}
