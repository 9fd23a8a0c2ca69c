// Stand-in for DevExpress GridRowInfo: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridRowInfo
    {
        public int RowHandle { get; set; }
        public int VisibleIndex { get; set; }
        public Rectangle Bounds { get; set; }
        public Rectangle DataBounds { get; set; }
        public Rectangle TotalBounds => Bounds;
        public bool IsGroupRow => RowHandle < 0;
    }
}
