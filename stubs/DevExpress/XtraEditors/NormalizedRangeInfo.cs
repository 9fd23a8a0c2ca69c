// Stand-in for DevExpress NormalizedRangeInfo: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public class NormalizedRangeInfo
    {
        public RangeControlNormalizedRange Range { get; } = new RangeControlNormalizedRange();
    }
}
