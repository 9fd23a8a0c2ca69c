// Stand-in for DevExpress EditValueChangedFiringMode: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum EditValueChangedFiringMode { Default, Buffered }
}
