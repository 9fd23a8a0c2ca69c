// Stand-in for DevExpress TreeListOptionsMenu: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
    }
}
