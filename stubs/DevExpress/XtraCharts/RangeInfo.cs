// Stand-in for DevExpress RangeInfo: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class RangeInfo
    {
        public RangeInfo(object minValue, object maxValue) { MinValue = minValue; MaxValue = maxValue; }
        public object MinValue { get; }
        public object MaxValue { get; }
    }
}
