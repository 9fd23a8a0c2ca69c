// Stand-in for DevExpress PopupMenuShowingEventArgs: only the members this code calls.
using System;
using DevExpress.XtraSpreadsheet.Menu;

namespace DevExpress.XtraSpreadsheet
{
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(SpreadsheetPopupMenu menu) { Menu = menu; }
        public SpreadsheetPopupMenu Menu { get; set; }
    }
}
