/*
 * Names the contexts a data source is used in; each has an explicit number, Undefined is -1, and
 * no member uses 0 or 3.
 */
namespace BRAVEBEX.Proteus.Configuration
{
    public enum DataSourceAccessibilityContext
    {
        Undefined = -1,
        DataSetSource = 1,
        UnionData = 2,
        PrePeriodic = 4,
        LookupList = 5,
        CalendarList = 6,
        CalendarRest = 7,
        GanttLinks = 8,
        ProfileCurve = 9,
        Annotations = 10,
        ColorMapping = 11,
        CutoffPeriods = 12
    }
}
