// Stand-in for DevExpress RangeControlRange: only the members this code calls.
namespace DevExpress.XtraEditors
{
    public class RangeControlRange
    {
        public RangeControlRange() { }
        public RangeControlRange(object minimum, object maximum) { Minimum = minimum; Maximum = maximum; }
        public object Minimum { get; set; }
        public object Maximum { get; set; }
    }
}
