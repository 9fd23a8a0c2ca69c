// Stand-in for DevExpress TreeListOptionsSelection: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }
}
