// Stand-in for DevExpress MapItemClickEventArgs: only the members this code calls.
using System;

namespace DevExpress.XtraMap
{
    public class MapItemClickEventArgs : EventArgs
    {
        public MapItemClickEventArgs(MapItem item) { Item = item; }
        public MapItem Item { get; }
        public bool Handled { get; set; }
    }
}
