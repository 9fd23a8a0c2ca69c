// Stand-in for DevExpress NumericFormat: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum NumericFormat { General, Scientific, Percent, Currency, FixedPoint, Number }
}
