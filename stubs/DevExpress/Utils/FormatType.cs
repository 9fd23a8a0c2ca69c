// Stand-in for DevExpress FormatType: only the members this code calls.
namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }
}
