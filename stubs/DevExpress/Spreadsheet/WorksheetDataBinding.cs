// Stand-in for DevExpress WorksheetDataBinding: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class WorksheetDataBinding
    {
        internal WorksheetDataBinding(object dataSource, Range range, int rowCount) { DataSource = dataSource; Range = range; RowCount = rowCount; }
        public object DataSource { get; }
        public Range Range { get; }
        public int RowCount { get; }
    }
}
