// Stand-in for DevExpress WinControlContainer: only the members this code calls.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraReports.UI
{
    // Prints its control as PrintableComponentLink does: a grid as table rows, anything else as its picture.
    public class WinControlContainer : XRControl
    {
        public Control WinControl { get; set; }
        public bool SyncBounds { get; set; }
        internal override List<PageBuilder.Block> CreateBlocks(PrintingSystemBase ps, float dpi, float width) => PrintableComponentLink.CreateBlocks(WinControl, width, dpi);
    }
}
