/*
 * Wraps a timephase calendar for one ID and date range and answers work-day questions about it.
 * SetAccumulatedWorkDays must run first: it reads per-day hours and fills a date-keyed table with
 * a running work-day count, which GetWorkdayHours subtracts to count work days between two dates.
 * The three date-finding methods instead ask the timephase calendar about each day directly,
 * stepping one day at a time and stopping at the range ends.
 */
using System;
using System.Collections.Generic;

using Garlevan.Project;
using Garlevan.Project.Timephasing;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class Calendar
    {
        private string gID = "";
        public string ID { get { return gID; } }

        private DateTime gDay_First;
        private DateTime gDay_Last;
        private string gDescription;

        public DateTime Day_First { get { return gDay_First; } }
        public DateTime Day_Last { get { return gDay_Last; } }

        public ITimephaseCalendar TimephaseCalendar { get; private set; }

        /// <summary>
        /// Keyed by date; each entry holds the number of work days from Day_First through that
        /// date. Empty until SetAccumulatedWorkDays runs.
        /// </summary>
        private Dictionary<DateTime, WorkDayInfo> gWorkDaysDictionary = new Dictionary<DateTime, WorkDayInfo>();
        public Calendar(string pID, DateTime pDay_First, DateTime pDay_Last, string pDescription,ITimephaseCalendar pTimephaseCalendar)
        {
            gID = pID;
            gDay_First = pDay_First;
            gDay_Last = pDay_Last;
            gDescription = pDescription;
            TimephaseCalendar = pTimephaseCalendar;
        }
        private WorkDayInfo GetWorkdayInfo(DateTime pDate)
        {
            // Dropping the time of day lets any moment on a date find that date's entry.
            DateTime vKey = new DateTime(pDate.Year, pDate.Month, pDate.Day);
            if (gWorkDaysDictionary.ContainsKey(vKey))
                return gWorkDaysDictionary[vKey];
            else
                return null;
        }
        /// <summary>
        /// Returns a count of work days, not hours, inclusive of both ends and in either argument
        /// order; returns 0 if either date has no entry.
        /// </summary>
        public int GetWorkdayHours(DateTime pFromDate, DateTime pToDate)
        {
            int vRst = 0;
            WorkDayInfo vInfo = GetWorkdayInfo(pFromDate);
            WorkDayInfo vInfo1 = GetWorkdayInfo(pToDate);
            
            
            if(pToDate<pFromDate)
            {
                vInfo = GetWorkdayInfo(pToDate);
                vInfo1 = GetWorkdayInfo(pFromDate);
            }
            if (vInfo != null && vInfo1 != null)
            {
                int diff = vInfo1.AccDays - vInfo.AccDays;
                // The subtraction removes the earlier day, so it is added back when it is a work
                // day: Monday AccDays 1 to Friday AccDays 5 gives 4+1 = 5, while a Saturday with
                // AccDays 5 to a Wednesday with AccDays 8 gives 3.
                if (vInfo.IsWorkDay)
                    diff += 1;
                vRst = diff;
            }

            return vRst;
        }
        /// <summary>
        /// Per-date entry: running work-day count and whether the date itself has working hours.
        /// </summary>
        class WorkDayInfo
        {
            public int AccDays { get; set; }
            public bool IsWorkDay { get; set; }

            public WorkDayInfo()
            {
            }
        }

        //set the days and accumulated work days
        internal void SetAccumulatedWorkDays()
        {
            // Each array value is taken as one day starting at Day_First. Dictionary.Add throws on
            // a repeated date, so a second call on the same calendar raises an exception.
            float[] vWorloads = this.TimephaseCalendar.GetWorkdayHours(gDay_First, gDay_Last);
            int vAccWorkingDays = 0;

            DateTime vCurTime = gDay_First.AddDays(-1);
            DateTime vSimple = gDay_First;
            foreach(float vValue in vWorloads)
            {
                DateTime vKey = new DateTime(vCurTime.Year,vCurTime.Month, vCurTime.Day)+new TimeSpan(1,0,0,0);
                // Fills dates between the previous entry and the current day as non-work days with
                // the current count; for consecutive midnights vKey equals vSimple and nothing is
                // added.
                while (vKey < vSimple)
                {
                    gWorkDaysDictionary.Add(vKey, new WorkDayInfo { AccDays = vAccWorkingDays, IsWorkDay = false });
                    vKey += new TimeSpan(1,0,0,0);
                }
                if (vValue > 0)
                {
                    vAccWorkingDays++;
                    gWorkDaysDictionary.Add(vSimple, new WorkDayInfo() { AccDays = vAccWorkingDays, IsWorkDay = true });

                }
                else
                    gWorkDaysDictionary.Add(vSimple, new WorkDayInfo() { AccDays = vAccWorkingDays, IsWorkDay = false });

                vCurTime=vSimple;
                vSimple = vSimple.AddDays(1);
            }
        }

        /// <summary>
        /// Counts the start day itself, so offset 3 from Thursday with a Saturday–Sunday weekend
        /// lands on Monday. An offset of 0 or less gives the first work day on or after the start;
        /// past Day_Last, the first date beyond it is returned.
        /// </summary>
        public DateTime FindDateXWorkdaysFromDateY(DateTime pStartDate, int pOffsetWorkDays)
        {
            DateTime vFinish = pStartDate;
            bool vFoundAllWorkdays = false;
            int vWorkdaysSoFar = 0;

            while (vFinish <= gDay_Last && !vFoundAllWorkdays)
            {
                if (this.TimephaseCalendar.GetWorkingHours(vFinish) > 0)
                {
                    vWorkdaysSoFar++;
                    vFoundAllWorkdays = vWorkdaysSoFar >= pOffsetWorkDays;
                }
                if (!vFoundAllWorkdays)
                    vFinish = vFinish.AddDays(1);
            }
            return vFinish;
        }
        public DateTime FindFirstWorkdayXDaysAhead(DateTime pStartDate, int pOffsetDays)
        {
            //This method may move you off of a prefered Start date but will maintain
            // the day offset of future item from the previous item.  i.e., future item is a FS
            // dependant on the previous item.
            DateTime vFinish = pStartDate.AddDays(pOffsetDays);
            // Calendar days are added first, then the result rolls forward to the next day with
            // working hours, bounded by Day_Last.
            bool vFoundWorkday = false;

            while (vFinish <= gDay_Last && !vFoundWorkday)
            {
                vFoundWorkday = this.TimephaseCalendar.GetWorkingHours(vFinish) > 0;
                if (!vFoundWorkday)
                    vFinish = vFinish.AddDays(1);
            }
            return vFinish;
        }

        /// <summary>
        /// Walks backward from the finish date, counting it, and returns the day before Day_First
        /// if it runs out.
        /// </summary>
        public DateTime GetStartDateXWorkDaysFromDateY(DateTime pFinishDate, int pWorkDays)
        {
            DateTime vStart = pFinishDate;
            bool vFoundAllWorkdays = false;
            int vWorkdaysSoFar = 0;

            while (vStart >= gDay_First && !vFoundAllWorkdays)
            {
                if (this.TimephaseCalendar.GetWorkingHours(vStart) > 0)
                {
                    vWorkdaysSoFar++;
                    vFoundAllWorkdays = vWorkdaysSoFar >= pWorkDays;
                }
                if (!vFoundAllWorkdays)
                    vStart = vStart.AddDays(-1);
            }
            return vStart;
        }

    }
}
