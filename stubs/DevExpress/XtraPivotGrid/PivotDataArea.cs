// Stand-in for DevExpress PivotDataArea: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public enum PivotDataArea { None, ColumnArea, RowArea }
}
