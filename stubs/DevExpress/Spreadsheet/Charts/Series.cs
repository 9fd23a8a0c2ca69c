// Stand-in for DevExpress Series: only the members this code calls.
namespace DevExpress.Spreadsheet.Charts
{
    public class Series
    {
        public ChartData Arguments { get; set; }
        public ChartData Values { get; set; }
    }
}
