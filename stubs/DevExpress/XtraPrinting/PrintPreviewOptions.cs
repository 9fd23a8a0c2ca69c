// Stand-in for DevExpress PrintPreviewOptions: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class PrintPreviewOptions
    {
        public string DefaultDirectory { get; set; } = "";
        public string DefaultFileName { get; set; } = "Document";
    }
}
