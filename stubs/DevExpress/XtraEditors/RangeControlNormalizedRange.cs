// Stand-in for DevExpress RangeControlNormalizedRange: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public class RangeControlNormalizedRange
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }
}
