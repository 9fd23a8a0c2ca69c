// Stand-in for DevExpress PivotSummaryType: only the members this code calls.
namespace DevExpress.Data.PivotGrid
{
    public enum PivotSummaryType { Count, Sum, Min, Max, Average, StdDev, StdDevp, Var, Varp, Custom }
}
