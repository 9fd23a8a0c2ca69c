/*
 * A calendar with an ID and a current time that reports working hours for a date or a range and
 * periodizes an IPeriodizable within date limits; PeriodizedPoints.GetData weights its values by
 * GetHoursInPeriod.
 */
using System;

namespace Garlevan.Project.Timephasing
{
    public interface ITimephaseCalendar
    {
        string ID { get; set; }
        DateTime TimeNow { get; set; }
        float GetWorkingHours(DateTime pDate);
        PeriodizedDataCollection Periodize(IPeriodizable pActivity, CalendarCollection pCalendars, SpreadProfileCollection pProfile, DateTime pMinDateLimit, DateTime pMaxDateLimit);
        float[] GetWorkdayHours(DateTime pFrom, DateTime pTo);
        float GetHoursInPeriod(DateTime pFrom, DateTime pTo);
    }
}
