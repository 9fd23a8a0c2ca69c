// Stand-in for DevExpress PopupMenuShowingEventArgs: only the members this code calls.
using System;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraPivotGrid
{
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DXPopupMenu menu, PivotGridField field) { Menu = menu; Field = field; }
        public DXPopupMenu Menu { get; }
        public PivotGridField Field { get; }
        public bool Allow { get; set; } = true;
    }
}
