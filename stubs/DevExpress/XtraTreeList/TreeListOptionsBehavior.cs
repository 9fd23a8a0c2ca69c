// Stand-in for DevExpress TreeListOptionsBehavior: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AllowIndeterminateCheckState { get; set; }
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool ExpandNodesOnFiltering { get; set; }
    }
}
