// Stand-in for DevExpress TreeListOptionsCustomization: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsCustomization
    {
        public bool AllowQuickHideColumns { get; set; } = true;
    }
}
