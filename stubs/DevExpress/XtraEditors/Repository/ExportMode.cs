// Stand-in for DevExpress ExportMode: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public enum ExportMode { Default, Value, DisplayText }
}
