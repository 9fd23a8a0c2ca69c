// Stand-in for DevExpress IRangeControl: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public interface IRangeControl
    {
    }
}
