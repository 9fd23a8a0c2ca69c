// Stand-in for DevExpress RangeControlHitInfo: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public class RangeControlHitInfo
    {
    }
}
