// Stand-in for DevExpress GridHandler: only the members this code calls.
using DevExpress.XtraGrid.Views.Base.Handler;

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public class GridHandler : BaseViewHandler
    {
        public GridHandler(GridView gridView) : base(gridView) { }
        public new GridView View => (GridView)base.View;
    }
}
