// Stand-in for DevExpress GraphicsCache: only the members this code calls.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; }
    }
}
