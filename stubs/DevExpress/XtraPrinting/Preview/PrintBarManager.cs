// Stand-in for DevExpress PrintBarManager: only the members this code calls.
using System.Collections.Generic;
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    // Hands out one bar item with a drop-down menu per command.
    public class PrintBarManager : BarManager
    {
        readonly Dictionary<PrintingSystemCommand, PrintPreviewBarItem> items = new Dictionary<PrintingSystemCommand, PrintPreviewBarItem>();
        public BarItem GetBarItemByCommand(PrintingSystemCommand command)
        {
            if (!items.TryGetValue(command, out var item)) items[command] = item = new PrintPreviewBarItem { Command = command, DropDownControl = new PopupMenu() };
            return item;
        }
    }
}
