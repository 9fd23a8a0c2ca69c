// Stand-in for DevExpress PivotGridData: only the members this code calls.
namespace DevExpress.XtraPivotGrid.Data
{
    public class PivotGridData
    {
        public PivotGridData(PivotGridControl pivotGrid) { PivotGrid = pivotGrid; }
        public PivotGridControl PivotGrid { get; }
    }
}
