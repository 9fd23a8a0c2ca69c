/*
 * Input handler for QSMenuGridView that adds nothing to the standard grid handler. The registrator
 * creates one for each such view.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Proteus
{
    internal class QSMenuGridHandler : GridHandler
    {
        public QSMenuGridHandler(QSMenuGridView pQSMenuGridView) : base(pQSMenuGridView)
        {
            
        }
    }
}
