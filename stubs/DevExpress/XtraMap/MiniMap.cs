// Stand-in for DevExpress MiniMap: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.XtraMap
{
    public class MiniMap
    {
        public MiniMapAlignment Alignment { get; set; } = MiniMapAlignment.TopRight;
        public MiniMapBehaviorBase Behavior { get; set; } = new DynamicMiniMapBehavior();
        public int Height { get; set; } = 150;
        public int Width { get; set; } = 150;
        public List<MiniMapLayerBase> Layers { get; } = new List<MiniMapLayerBase>();
        public bool Visible { get; set; } = true;
    }
}
