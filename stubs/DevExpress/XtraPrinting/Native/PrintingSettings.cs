// Stand-in for DevExpress PrintingSettings: only the members this code calls.
namespace DevExpress.XtraPrinting.Native
{
    public static class PrintingSettings
    {
        public static bool UseNewPdfExport { get; set; } = true;
    }
}
