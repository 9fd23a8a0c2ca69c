// Stand-in for DevExpress RowObjectCustomDrawEventArgs: only the members this code calls.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowObjectCustomDrawEventArgs(GraphicsCache cache, int rowHandle, ObjectPainter painter, ObjectInfoArgs info, AppearanceObject appearance) : base(cache, info.Bounds, appearance) { RowHandle = rowHandle; Painter = painter; Info = info; }
        public int RowHandle { get; }
        public ObjectInfoArgs Info { get; }
        public ObjectPainter Painter { get; }
    }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
}
