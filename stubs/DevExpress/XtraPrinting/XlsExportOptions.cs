// Stand-in for DevExpress XlsExportOptions: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class XlsExportOptions
    {
        public XlsExportOptions() { }
        public XlsExportOptions(TextExportMode textExportMode) { TextExportMode = textExportMode; }
        public TextExportMode TextExportMode { get; set; }
        public string SheetName { get; set; } = "Sheet";
    }
}
