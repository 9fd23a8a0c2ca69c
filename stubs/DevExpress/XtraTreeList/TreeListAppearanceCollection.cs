// Stand-in for DevExpress TreeListAppearanceCollection: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class TreeListAppearanceCollection
    {
        public DevExpress.Utils.AppearanceObject FocusedCell { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject FocusedRow { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject SelectedRow { get; } = new DevExpress.Utils.AppearanceObject();
    }
}
