/*
 * Registers the "QSMenuGridView" view type so a grid control can create it by name, together with
 * its matching view info and handler. CreateView always builds a QSMenuGridView bound to the given
 * control. The other two factories cast the incoming view with 'as', so a view of any other type
 * reaches the QSMenuGridViewInfo and QSMenuGridHandler constructors as null.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using System.Windows.Forms;
using DevExpress.Export;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using Proteus.Util;
using PDSGridUtil = Proteus.Util.PDSGridUtil;
using QSMenuGridView = Proteus.QSMenuGridView;
using QSMenuGridViewInfo = Proteus.QSMenuGridViewInfo;

namespace Proteus
{
    public class QSMenuGridViewInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName { get { return "QSMenuGridView"; } }
        public override BaseView CreateView(GridControl pGridControl)
        {
            return new QSMenuGridView(pGridControl);
        }
        public override BaseViewInfo CreateViewInfo(BaseView pBaseView)
        {
            return new QSMenuGridViewInfo(pBaseView as QSMenuGridView);
        }
        public override DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler CreateHandler(BaseView pBaseView)
        {
            return new QSMenuGridHandler(pBaseView as QSMenuGridView);
        }
    }
}
