// Stand-in for DevExpress PivotDrillDownDataRow: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public class PivotDrillDownDataRow
    {
        readonly PivotDrillDownDataSource source;
        internal PivotDrillDownDataRow(PivotDrillDownDataSource source, int index) { this.source = source; Index = index; }
        public int Index { get; }
        public object this[string fieldName] => source.GetValue(Index, fieldName);
        public object this[PivotGridField field] => source.GetValue(Index, field);
    }
}
