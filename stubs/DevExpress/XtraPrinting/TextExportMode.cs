// Stand-in for DevExpress TextExportMode: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }
}
