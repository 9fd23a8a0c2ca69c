// Stand-in for DevExpress ColumnHeaderCustomDrawEventArgs: only the members this code calls.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs
    {
        /// <summary>
        /// Appearance is a new blank object, unlike DevExpress, which passes the header's
        /// appearance.
        /// </summary>
        public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, ObjectPainter painter, GridColumnInfoArgs info) : base(cache, info.Bounds, new AppearanceObject()) { Painter = painter; Info = info; Column = info.Column; }
        public GridColumn Column { get; }
        public GridColumnInfoArgs Info { get; }
        public ObjectPainter Painter { get; }
    }
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
}
