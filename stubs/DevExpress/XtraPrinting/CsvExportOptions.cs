// Stand-in for DevExpress CsvExportOptions: only the members this code calls.
using System.Text;

namespace DevExpress.XtraPrinting
{
    public class CsvExportOptions
    {
        public CsvExportOptions() { }
        public CsvExportOptions(string separator, Encoding encoding) { Separator = separator; Encoding = encoding; }
        public string Separator { get; set; } = ",";
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public TextExportMode TextExportMode { get; set; }
    }
}
