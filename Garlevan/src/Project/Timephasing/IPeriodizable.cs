/*
 * A dated span with a calendar ID, its periodizable values and a string lookup by field.
 */
using System;

namespace Garlevan.Project.Timephasing
{
    public interface IPeriodizable
    {
        DateTime Start { get; }
        DateTime Finish { get; }
        PeriodizableData[] Values { get; }
        string CalendarID { get; }
        string GetValue(string pField);
    }
}
