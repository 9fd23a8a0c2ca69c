// Stand-in for DevExpress AxisCoordinate: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class AxisCoordinate : ChartElement
    {
        public object AxisValue { get; set; }
        public string AxisValueSerializable { get => System.Convert.ToString(AxisValue, System.Globalization.CultureInfo.InvariantCulture); set => AxisValue = value; }
    }
}
