// Stand-in for DevExpress ExportType: only the members this code calls.
namespace DevExpress.Export
{
    public enum ExportType { Default, DataAware, WYSIWYG }
}
