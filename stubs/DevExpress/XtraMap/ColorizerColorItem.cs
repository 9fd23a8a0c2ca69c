// Stand-in for DevExpress ColorizerColorItem: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraMap
{
    public class ColorizerColorItem
    {
        public ColorizerColorItem() { }
        public ColorizerColorItem(Color color) { Color = color; }
        public Color Color { get; set; }
    }
}
