// Stand-in for DevExpress PivotArea: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }
}
