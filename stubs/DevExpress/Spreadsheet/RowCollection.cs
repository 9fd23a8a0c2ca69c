// Stand-in for DevExpress RowCollection: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class RowCollection
    {
        readonly Worksheet worksheet;
        internal RowCollection(Worksheet worksheet) { this.worksheet = worksheet; }
        public Row this[int index] => new Row(worksheet, index);
        public int LastUsedIndex => (worksheet.X.LastRowUsed()?.RowNumber() ?? 0) - 1;
        public void AutoFit(int first, int last) { for (int i = first; i <= last; i++) this[i].AutoFit(); }
        public void Group(int first, int last, bool collapsed) => worksheet.X.Rows(first + 1, last + 1).Group(collapsed);
    }
}
