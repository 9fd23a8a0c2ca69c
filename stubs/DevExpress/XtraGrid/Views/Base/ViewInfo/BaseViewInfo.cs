// Stand-in for DevExpress BaseViewInfo: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; }
        public Rectangle Bounds { get; set; }
    }
}
