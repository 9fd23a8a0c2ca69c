// Stand-in for DevExpress BaseInfoRegistrator: only the members this code calls.
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Registrator
{
    public abstract class BaseInfoRegistrator
    {
        public abstract string ViewName { get; }
        public abstract BaseView CreateView(GridControl grid);
        public virtual BaseViewInfo CreateViewInfo(BaseView view) => new BaseViewInfo(view);
        public virtual BaseViewHandler CreateHandler(BaseView view) => new BaseViewHandler(view);
    }
}
