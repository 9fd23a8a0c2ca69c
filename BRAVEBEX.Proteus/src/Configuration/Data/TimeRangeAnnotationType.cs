/*
 * Time range annotations: Unknown is -1, Static is 0 and Dynamic is 1.
 */
namespace BRAVEBEX.Proteus.Configuration.Data
{
    public enum TimeRangeAnnotationType
    {
        Unknown = -1,
        Static,
        Dynamic
    }
}
