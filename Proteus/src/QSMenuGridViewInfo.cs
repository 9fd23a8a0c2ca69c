/*
 * View info for QSMenuGridView that keeps the standard grid layout and drawing unchanged. The
 * registrator creates one for each such view.
 */
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Handler;
using DevExpress.XtraGrid.Painters;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Proteus
{
    internal class QSMenuGridViewInfo : GridViewInfo
    {
        public QSMenuGridViewInfo(QSMenuGridView pQSMenuGridView) : base(pQSMenuGridView)
        {

        }
    }
}
