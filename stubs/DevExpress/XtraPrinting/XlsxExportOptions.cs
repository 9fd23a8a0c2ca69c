// Stand-in for DevExpress XlsxExportOptions: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class XlsxExportOptions
    {
        public XlsxExportOptions() { }
        public XlsxExportOptions(TextExportMode textExportMode) { TextExportMode = textExportMode; }
        public TextExportMode TextExportMode { get; set; }
        public string SheetName { get; set; } = "Sheet";
    }
}
