// Stand-in for DevExpress GridOptionsClipboard: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsClipboard
    {
        public DefaultBoolean CopyColumnHeaders { get; set; }
        public DefaultBoolean AllowCopy { get; set; }
        public DefaultBoolean AllowHtmlFormat { get; set; }
        public DefaultBoolean AllowExcelFormat { get; set; }
        public int ClipboardMode { get; set; }
        public DefaultBoolean CopyCollapsedData { get; set; }
    }
}
