// Stand-in for DevExpress TileItemElement: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraEditors
{
    public class TileItemElement
    {
        public string Text { get; set; } = "";
        public TileItemAppearances Appearance { get; } = new TileItemAppearances();
        public DevExpress.Utils.AnchorAlignment AnchorAlignment { get; set; }
        public int AnchorElementIndex { get; set; } = -1;
        public int AnchorIndent { get; set; }
        public Point AnchorOffset { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public TileItemContentAlignment ImageAlignment { get; set; }
        public TileItemElementImageBorderMode ImageBorder { get; set; }
        public Color ImageBorderColor { get; set; }
        public Point ImageLocation { get; set; }
        public TileItemImageScaleMode ImageScaleMode { get; set; }
        public Size ImageSize { get; set; }
        public TileItemContentAlignment TextAlignment { get; set; }
        public Point TextLocation { get; set; }
    }
}
