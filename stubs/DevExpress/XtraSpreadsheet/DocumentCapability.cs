// Stand-in for DevExpress DocumentCapability: only the members this code calls.
namespace DevExpress.XtraSpreadsheet
{
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }
}
