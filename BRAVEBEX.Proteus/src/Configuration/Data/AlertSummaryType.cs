/*
 * How alerts are summarised: NotSet is -1, Count is 0 and Sum is 1.
 */
namespace BRAVEBEX.Proteus.Configuration.Data
{
    public enum AlertSummaryType
    {
        NotSet = -1,
        Count,
        Sum,
    }
}
