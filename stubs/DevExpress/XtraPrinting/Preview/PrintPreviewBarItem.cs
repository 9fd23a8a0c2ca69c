// Stand-in for DevExpress PrintPreviewBarItem: only the members this code calls.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class PrintPreviewBarItem : BarButtonItem
    {
        public PrintingSystemCommand Command { get; set; }
    }
}
