// Stand-in for DevExpress BaseViewHandler: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base.Handler
{
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view) { View = view; }
        public BaseView View { get; }
    }
}
