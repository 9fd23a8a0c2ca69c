// Stand-in for DevExpress MapItemStyle: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraMap
{
    public class MapItemStyle
    {
        public Color Fill { get; set; } = Color.Empty;
        public Color Stroke { get; set; } = Color.Empty;
        public int StrokeWidth { get; set; } = 1;
        public Font Font { get; set; } = new Font("Tahoma", 8F);
        public Color TextColor { get; set; } = Color.Empty;
    }
}
