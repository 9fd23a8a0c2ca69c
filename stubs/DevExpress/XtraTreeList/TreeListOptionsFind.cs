// Stand-in for DevExpress TreeListOptionsFind: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsFind
    {
        public bool AllowFindPanel { get; set; }
    }
}
