// Stand-in for DevExpress SpreadsheetPopupMenu: only the members this code calls.
using DevExpress.Utils.Menu;

namespace DevExpress.XtraSpreadsheet.Menu
{
    public class SpreadsheetPopupMenu : DXPopupMenu
    {
    }
}
