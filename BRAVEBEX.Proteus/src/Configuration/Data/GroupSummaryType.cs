/*
 * Aggregates for grid group rows, numbered from zero in declared order.
 */
namespace BRAVEBEX.Proteus.Configuration.Data
{
    public enum GroupSummaryType
    {
        Sum,
        Min,
        Max,
        Count,
        Average
    }
}
