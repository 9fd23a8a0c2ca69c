// Stand-in for DevExpress TileViewOptionsTiles: only the members this code calls.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewOptionsTiles
    {
        public Size ItemSize { get; set; } = new Size(248, 120);
        public int IndentBetweenItems { get; set; } = -1;
        public int IndentBetweenGroups { get; set; } = -1;
        public Padding ItemPadding { get; set; } = new Padding(-1);
        public Padding Padding { get; set; } = new Padding(-1);
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public Orientation Orientation { get; set; }
        public bool AllowPressAnimation { get; set; } = true;
        public bool ShowGroupText { get; set; } = true;
    }
}
