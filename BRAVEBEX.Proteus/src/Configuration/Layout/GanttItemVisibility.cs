/*
 * Where a Gantt item shows: Undefined is -1, then GanttChart 0, Pivot 1, GridOnly 2.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public enum GanttItemVisibility
    {
        Undefined = -1,
        GanttChart,
        Pivot,
        GridOnly
    }
}
