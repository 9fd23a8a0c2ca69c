// Stand-in for DevExpress Direction: only the members this code calls.
namespace DevExpress.XtraWizard
{
    public enum Direction { Forward, Backward }
}
