/*
 * How far an update may reach, bounded by start, finish or both, and which sign marks the result.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    public enum UpdateLimitiationType
    {
        NoBounds,
        LimitToStartBounds,
        LimitToFinishBounds,
        LimitToStartAndFinishBounds
    }

    public enum UpdateLimitationActionType
    {
        Nosign,
        Stopsign,
        Warningsign,
    }
}
