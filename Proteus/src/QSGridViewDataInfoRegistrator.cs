/*
 * Registers a grid view type named "QSGridViewData" whose CreateView returns a QSGridViewData on
 * the given grid, passing "Grid".
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;

namespace Proteus
{
    public class QSGridViewDataInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName
        {
            get { return "QSGridViewData"; }
        }
        
        public override BaseView CreateView(GridControl grid)
        {
            return new QSGridViewData(grid, "Grid");
        }
    }
}
