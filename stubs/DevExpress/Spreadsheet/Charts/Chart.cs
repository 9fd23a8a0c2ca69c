// Stand-in for DevExpress Chart: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.Spreadsheet.Charts
{
    // A chart of a worksheet: its series over ranges (the stand-in draws no charts).
    public class Chart
    {
        public List<Series> Series { get; } = new List<Series>();
        public DataTableOptions DataTable { get; } = new DataTableOptions();
        public void SelectData(Range range) { Series.Clear(); Series.Add(new Series { Values = ChartData.FromRange(range) }); }
    }
}
