// Stand-in for DevExpress ExportSettings: only the members this code calls.
namespace DevExpress.Export
{
    public static class ExportSettings
    {
        public static ExportType DefaultExportType { get; set; }
    }
}
