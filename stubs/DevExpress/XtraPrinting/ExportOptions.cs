// Stand-in for DevExpress ExportOptions: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class ExportOptions
    {
        public CsvExportOptions Csv { get; } = new CsvExportOptions();
        public ImageExportOptions Image { get; } = new ImageExportOptions();
        public XlsExportOptions Xls { get; } = new XlsExportOptions();
        public XlsxExportOptions Xlsx { get; } = new XlsxExportOptions();
        public EmailOptions Email { get; } = new EmailOptions();
        public PrintPreviewOptions PrintPreview { get; } = new PrintPreviewOptions();
    }
}
