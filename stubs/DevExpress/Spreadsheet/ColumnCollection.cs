// Stand-in for DevExpress ColumnCollection: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    /// <summary>
    /// Makes column views over the worksheet by zero-based index, with no cache.
    /// </summary>
    public class ColumnCollection
    {
        readonly Worksheet worksheet;
        internal ColumnCollection(Worksheet worksheet) { this.worksheet = worksheet; }
        public Column this[int index] => new Column(worksheet, index);
        public int LastUsedIndex => (worksheet.X.LastColumnUsed()?.ColumnNumber() ?? 0) - 1;
        public void AutoFit(int first, int last) { for (int i = first; i <= last; i++) this[i].AutoFit(); }
    }
}
