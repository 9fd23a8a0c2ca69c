// Stand-in for DevExpress PrintableComponentContainer: only the members this code calls.
using System.Collections.Generic;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraReports.UI
{
    // Prints its component as PrintableComponentLink does: a grid as table rows, anything else as its picture.
    public class PrintableComponentContainer : XRControl
    {
        public object PrintableComponent { get; set; }
        internal override List<PageBuilder.Block> CreateBlocks(PrintingSystemBase ps, float dpi, float width) => PrintableComponentLink.CreateBlocks(PrintableComponent, width, dpi);
    }
}
