// Stand-in for DevExpress TreeListLocalizer: only the members this code calls (the code names its namespace only).
namespace DevExpress.XtraTreeList.Localization
{
    public class TreeListLocalizer { }
}
