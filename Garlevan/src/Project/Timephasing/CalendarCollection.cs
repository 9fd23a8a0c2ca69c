/*
 * Maps calendar IDs to calendars; FindIndex gives an ID's position in the current key order, or
 * -1, the same way Periodize picks a calendar slot.
 */
using System;
using System.Collections.Generic;

namespace Garlevan.Project.Timephasing
{
    public class CalendarCollection : Dictionary<string, ITimephaseCalendar>
    {
        public int FindIndex(string pCalendarId)
        {
            return (new List<string>(this.Keys)).IndexOf(pCalendarId);
        }
    }
}
