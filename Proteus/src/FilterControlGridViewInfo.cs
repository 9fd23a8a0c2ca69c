/*
 * Grid view info for FilterControlGridView that keeps both scroll bars hidden whatever the
 * content, leaving all other layout to FilterGridViewInfo.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;

namespace Proteus
{
    class FilterControlGridViewInfo : FilterGridViewInfo
    {
        public override ScrollBarPresence HScrollBarPresence
        {
            get
            {
                return ScrollBarPresence.Hidden;
            }
        }

        public override ScrollBarPresence VScrollBarPresence
        {
            get
            {
                return ScrollBarPresence.Hidden;
            }
        }

        /// <summary>
        /// The registrator passes the view through an "as" cast, so any view that is not a
        /// FilterControlGridView arrives here as null.
        /// </summary>
        public FilterControlGridViewInfo(FilterControlGridView pFilterControlGridView)
            : base(pFilterControlGridView)
        {

        }



    }
}
