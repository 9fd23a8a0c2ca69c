// Stand-in for DevExpress MapItemsLayerBase: only the members this code calls.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraMap
{
    public class MapItemsLayerBase : LayerBase
    {
        public object SelectedItem { get => SelectedItems.FirstOrDefault(); set { SelectedItems.Clear(); if (value is MapItem item) SelectedItems.Add(item); } }
        public List<MapItem> SelectedItems { get; } = new List<MapItem>();
        public MapItemStyle ItemStyle { get; } = new MapItemStyle();
        public MapItemStyle SelectedItemStyle { get; } = new MapItemStyle();
        public bool EnableHighlighting { get; set; } = true;
        public bool EnableSelection { get; set; } = true;
        public string ToolTipPattern { get; set; } = "";
    }
}
