// Stand-in for DevExpress ErrorType: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical }
}
