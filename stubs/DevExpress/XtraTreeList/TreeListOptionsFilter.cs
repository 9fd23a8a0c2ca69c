// Stand-in for DevExpress TreeListOptionsFilter: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsFilter
    {
        public FilterMode FilterMode { get; set; }
    }
}
