// Stand-in for DevExpress LayerBase: only the members this code calls.
using System.ComponentModel;

namespace DevExpress.XtraMap
{
    public class LayerBase : Component
    {
        public string Name { get; set; } = "";
        public int ZIndex { get; set; }
        public bool Visible { get; set; } = true;
    }
}
