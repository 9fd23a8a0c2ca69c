/*
 * A calendar that gives working hours per day from a default, sorted weekend days and per-date
 * exceptions, and spreads activity values over those hours. GetWorkdayHours keeps a cache of daily
 * hours from its own start date and grows it at either end. GetHoursInPeriod sums ranges of that
 * cache through a prefix array, so it must follow a GetWorkdayHours call covering the range.
 * Periodize calls both in that order for each value's window, weights a spread profile by the
 * hours, and adds the shares into a PeriodizedDataCollection under this calendar's slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garlevan.Project.Timephasing
{
/// <summary>
/// Simple Calendar
/// </summary>
    public class TimephaseCalendar : ITimephaseCalendar
    {
        /// <summary>
        /// Defaults to 7.5 working hours a day and today as TimeNow.
        /// </summary>
        public TimephaseCalendar(string pID) : this(pID, 7.5f, DateTime.Today)
        {
        }

        public TimephaseCalendar(string pID, float pWorkingHours) : this(pID, pWorkingHours, DateTime.Today)
        {
        }

        public TimephaseCalendar(string pID, float pWorkingHours, DateTime pTimeNow)
        {
            this.ID = pID;
            this.WorkingHours = pWorkingHours;
            TimeNow = pTimeNow;
            WorkhoursExceptions = new Dictionary<DateTime, float>();
            // With no weekend days by default, every day has hours unless an exception sets
            // otherwise.
            WeekendDays = new DayOfWeek[0];
        }
        public virtual float WorkingHours { get; set; }
        public virtual string ID { get; set; }

        public virtual float GetWorkingHours(DateTime pDate)
        {
            // Weekend days win over exceptions, and BinarySearch needs the array sorted, which the
            // WeekendDays setter ensures.
            if (Array.BinarySearch(WeekendDays, pDate.DayOfWeek) >= 0)
            {
                // 'pDate' is a weekend -> no working hours
                return (0f);
            } else
            {
                // Keys match by exact DateTime, so a key with a time of day never matches the
                // midnight dates the cache asks for.
                if (WorkhoursExceptions.ContainsKey(pDate))
                {
                    return (WorkhoursExceptions[pDate]);
                } else
                {
                    return (WorkingHours);
                }
            }
        }

        private DayOfWeek[] gWeekendDays;
        public virtual DayOfWeek[] WeekendDays { 
            get { return(gWeekendDays); } 
            set {
                if (value != gWeekendDays)
                {
                    gWeekendDays = value;
                    // Array.Sort works in place, so the caller's array is reordered too.
                    Array.Sort(gWeekendDays);
                }
            } 
        }

        public virtual Dictionary<DateTime, float> WorkhoursExceptions { get; private set; }


        public virtual PeriodizedDataCollection Periodize(IPeriodizable pActivity, CalendarCollection pCalendars, SpreadProfileCollection pProfiles, DateTime pMinDateLimit, DateTime pMaxDateLimit)
        {
            // The new collection spans the activity's start and finish dates, with one calendar
            // slot per key in pCalendars.
            return (this.Periodize(new PeriodizedDataCollection(pCalendars.Keys.Count, pActivity.Start.Date, pActivity.Finish.Date), pActivity, pCalendars, pProfiles, pMinDateLimit, pMaxDateLimit));
        }

        
        /// <summary>
        /// The constructor replaces this DateTime.Now with pTimeNow.
        /// </summary>
        private DateTime gTimeNow = DateTime.Now;
        public DateTime TimeNow{ get { return (gTimeNow); } set { gTimeNow = value; } }
        
        /// <summary>
        /// For one activity, return an array of periodized values. Start with the object provided - an array of periodized values
        /// </summary>
        /// <param name="pPeriodizedDataCollection"></param>
        /// <param name="pActivity"></param>
        /// <param name="pCalendars"></param>
        /// <param name="pProfiles"></param>
        /// <returns>The same array as passed in, with new data</returns>
        public virtual PeriodizedDataCollection Periodize(PeriodizedDataCollection pPeriodizedDataCollection, IPeriodizable pActivity, CalendarCollection pCalendars, SpreadProfileCollection pProfiles, DateTime pMinDateLimit, DateTime pMaxDateLimit)
        {
            PeriodizableData[] lValues = pActivity.Values;
            for (int i = 0; i < lValues.Length; i++)
            {
                // Determine calendar and double split
                PeriodizableData lPeriodizableData = lValues[i];
                if ((lPeriodizableData != null) && (lPeriodizableData.SpreadType != SpreadType.None))
                {
                    // Determine the working hours per day for the timeframe of a single activity
                    // Start and End dates can be modified as lPeriodizableData.AltStart/AltFinish offset the calculation window
                    // and can be used to provide progress data as well.

                    DateTime lStart = (lPeriodizableData.AltStart.HasValue && (lPeriodizableData.AltStart != DateTime.MinValue) ? lPeriodizableData.AltStart.Value : pActivity.Start);
                    // AltStart and AltFinish replace the activity dates unless they are null or
                    // MinValue, and both ends are then cut to midnight.
                    DateTime lFinish = (lPeriodizableData.AltFinish.HasValue && (lPeriodizableData.AltFinish != DateTime.MinValue) ? lPeriodizableData.AltFinish.Value : pActivity.Finish);
                    double lDurationPercent = lPeriodizableData.DurationPercent;
                    lStart = new DateTime(lStart.Year, lStart.Month, lStart.Day);
                    lFinish = new DateTime(lFinish.Year, lFinish.Month, lFinish.Day);

                    // A value is spread only when both ends of its window lie within the limits;
                    // otherwise it adds nothing.
                    bool lStartInRange = ((lStart >= pMinDateLimit) && (lStart <= pMaxDateLimit));
                    bool lFinishInRange = ((lFinish >= pMinDateLimit) && (lFinish <= pMaxDateLimit));

                    if (lStartInRange && lFinishInRange)
                    {
                        // Decide what data to spread from a time adjusted window
                        switch (lPeriodizableData.SpreadType)
                        {
                            // The window runs from start up to TimeNow, or shrinks to TimeNow
                            // alone if TimeNow is not after the start; TimeNow can carry a time of
                            // day. Types not listed keep the whole window.
                            case SpreadType.StartToTimeNow:
                                if (gTimeNow > lStart)
                                {
                                    if (gTimeNow < lFinish) lFinish = gTimeNow;
                                    // lStart unchanged
                                } else
                                {
                                    lStart = gTimeNow;
                                    lFinish = gTimeNow;
                                }
                                break;
                            // The window runs from the day after TimeNow to finish, or is just the
                            // day after TimeNow once TimeNow reaches finish.
                            case SpreadType.TimeNowToFinish:
                                if (gTimeNow < lFinish)
                                {
                                    if (gTimeNow >= lStart) lStart = gTimeNow.AddDays(1); // Finish unchanged
                                } else
                                {
                                    lStart = gTimeNow.AddDays(1);
                                    lFinish = gTimeNow.AddDays(1);
                                }
                                break;
                            case SpreadType.FinishToFinish:
                                // Finish Only
                                lStart = lFinish;
                                break;
                            case SpreadType.StartToStart:
                                // Start Only
                                lFinish = lStart;
                                break;
                        }
                        // The cases above can reverse the ends: finish on day F with TimeNow at
                        // noon of F-1 makes lStart noon of F, and this clamps it to F so the
                        // window is one day.
                        if (lStart > lFinish) lStart = lFinish; 
 
                        // Get the workdays in the window        
                        float[] lWorkDayHours = this.GetWorkdayHours(lStart, lFinish);
                        // the total number of hours
                        double lTotalHoursInPeriod = this.GetHoursInPeriod(lStart, lFinish);
                        // With no hours in the window, for example all weekend days, every day
                        // gets the default WorkingHours so the value is still spread.
                        if (lTotalHoursInPeriod == 0)
                        {
                            lWorkDayHours = new float[(lFinish.Date - lStart.Date).Days + 1];
                            int lCount = 0;
                            for (DateTime lDate = lStart.Date; lDate <= lFinish.Date; lDate = lDate.AddDays(1))
                            {
                                lWorkDayHours[lCount++] = this.WorkingHours;
                            }
                        }

                        PeriodizableData lData = lValues[i];
                        ISpreadProfile lProfile = pProfiles[lData.ProfileID];

                        // Set up the weights
                        int lNumberOfWorkingDays = 0;            
                        foreach (float lHours in lWorkDayHours) 
                            if (lHours > 0) 
                                lNumberOfWorkingDays++;
                        // The profile supplies weights only for working days and must return at
                        // least that many.
                        double[] lWeights = lProfile.GetProfile(lNumberOfWorkingDays, lDurationPercent);
                        double lTotalWeights = 0;
                        // Weight each working day by its working hours
                        int lCount2 = 0;
                        // Weights are indexed by working day, since lCount2 moves only on days
                        // with hours. For example, hours 8, 4, 8 and weights 1, 1, 1 become 8, 4,
                        // 8, normalized below to 0.4, 0.2, 0.4, so a value of 100 adds 40, 20 and
                        // 40.
                        foreach (float lHours in lWorkDayHours)
                        {
                            if (lHours > 0)
                            {
                                lWeights[lCount2] *= lHours;
                                lTotalWeights += lWeights[lCount2];
                                lCount2++;
                            }
                        }

                        // Normalize weights
                        lCount2 = 0;
                        for (int i2 = 0; i2 < lWeights.Length; i2++) lWeights[i2] /= lTotalWeights;
                        lCount2 = 0;

                        // This calendar's ID must be a key in pCalendars, because its position
                        // picks the PeriodizedDataValue slot.
                        int lCalendarNo = (new List<string>(pCalendars.Keys)).IndexOf(this.ID);
                        DateTime lDate2 = lStart;

                        // Adjust return Array (pPeriodizedDataCollection) start and end bounds
                        pPeriodizedDataCollection.AdjustArraySize(lStart, lWorkDayHours.Length);
                        // The AdjustArraySize call above makes sure a slot exists for every day of
                        // the window before slots are reached by offset from the collection's
                        // start.
                        int lStartRelativePosition = (lStart - pPeriodizedDataCollection.StartDate).Days;

                        // Now assign out the values
                        foreach (float lHours in lWorkDayHours)
                        {
                            if (lHours > 0)
                            {
                                if (pPeriodizedDataCollection[lStartRelativePosition] == null) pPeriodizedDataCollection[lStartRelativePosition] = new PeriodizedData(lDate2, pCalendars.Keys.Count);
                                if (pPeriodizedDataCollection[lStartRelativePosition].Values[lCalendarNo].Value == null) pPeriodizedDataCollection[lStartRelativePosition].Values[lCalendarNo].Value = new double[lValues.Length];

                                double [] lArray = pPeriodizedDataCollection[lStartRelativePosition].Values[lCalendarNo].Value;
                                // Adds into entry i of this calendar's array, so repeated calls
                                // and other activities accumulate; each array has one entry per
                                // activity value.
                                lArray[i] += lWeights[lCount2] * lData.Value;
                                lCount2++;
                            }
                            lDate2 = lDate2.AddDays(1);
                            lStartRelativePosition++;
                        }
                    }
                }
            }
            return (pPeriodizedDataCollection);
        }


        private DateTime gStartDate = DateTime.MaxValue;
        private float[] gWorkdayHours = null;
        /// <summary>
        /// Callers pass pFrom no later than pTo, which Periodize guarantees.
        /// </summary>
        public virtual float[] GetWorkdayHours(DateTime pFrom, DateTime pTo)
        {
            DateTime lFrom = new DateTime(pFrom.Year, pFrom.Month, pFrom.Day);
            DateTime lTo = new DateTime(pTo.Year, pTo.Month, pTo.Day);
            int lLength = (lTo - lFrom).Days + 1;

            // Create the master list of work day hours for this calendar
            if (gWorkdayHours == null)
            {
                // First time - just create it
                gWorkdayHours = new float[lLength];
                // Hours are computed once per date and kept, so later changes to WorkingHours,
                // WeekendDays or WorkhoursExceptions don't affect dates already cached.
                for (int i=0; i<gWorkdayHours.Length; i++)
                {
                    float lWorkingHours = this.GetWorkingHours(lFrom.AddDays(i));
                    gWorkdayHours[i] = lWorkingHours;
                }
                gStartDate = lFrom;
            } else
            {
                // Post-first time - get return and resize array if necessary
                if (lFrom < gStartDate)
                {
                    // prepend more days at start of list
                    int lNewDaysToPrepend = (gStartDate - lFrom).Days;
                    float[] lTempArray = new float[lNewDaysToPrepend + gWorkdayHours.Length];
                    gWorkdayHours.CopyTo(lTempArray, lNewDaysToPrepend);
                    for (int i = 0; i < lNewDaysToPrepend; i++)
                    {
                        float lWorkingHours = this.GetWorkingHours(lFrom.AddDays(i));
                        lTempArray[i]= lWorkingHours;
                    }
                    gStartDate = lFrom;
                    gWorkdayHours = lTempArray;
                }
                // For example, with a cache from D of 10 days, a request for D-2 to D+12 prepends
                // 2 days to give 12, then needs 15, so 3 more are computed.
                int lNewLength = (lTo - gStartDate).Days + 1;
                if (lNewLength > gWorkdayHours.Length)
                {
                    // resize and copy
                    float[] lTempArray = new float[lNewLength];
                    gWorkdayHours.CopyTo(lTempArray, 0);
                    for (int i = gWorkdayHours.Length; i < lNewLength; i++)
                    {
                        float lWorkingHours = this.GetWorkingHours(gStartDate.AddDays(i));
                        lTempArray[i] = lWorkingHours;
                    }
                    gWorkdayHours = lTempArray;
                }
            }
            // now copy a subset of that array to the return array
            float[] lWorkDayHours = new float[lLength]; 
            // Returns a copy, so callers can change it without touching the cache.
            int lIndex = (lFrom - gStartDate).Days;
            Array.ConstrainedCopy(gWorkdayHours, lIndex, lWorkDayHours, 0, lLength);
            return (lWorkDayHours);
        }


        private float[] gAccWorkdayHours = null;
        public virtual float GetHoursInPeriod(DateTime pFrom, DateTime pTo)
        {
            // Recalculate the accumulated workday hours
            if ((gAccWorkdayHours == null) || (gAccWorkdayHours.Length != (gWorkdayHours.Length + 1)))
            {
                // Prefix sums are rebuilt whenever the cache length has changed, and entry k is
                // the sum of the first k cached days. This needs gWorkdayHours from an earlier
                // GetWorkdayHours call.
                gAccWorkdayHours = new float[gWorkdayHours.Length + 1];
                float lAcc = 0;
                gAccWorkdayHours[0] = 0;
                for (int i = 1; i < gAccWorkdayHours.Length; i++)
                {
                    lAcc += gWorkdayHours[i-1];
                    gAccWorkdayHours[i] = lAcc;
                }
            }

            int lLength = (pTo.Date - pFrom.Date).Days + 1;
            int lIndex = (pFrom.Date - gStartDate).Days;

            // A single day returns its cached hours, or 0 if it lies outside the cache.
            if (lLength <= 1)
            {
                if ((lIndex >= 0) && (lIndex < gWorkdayHours.Length)) 
                    return (gWorkdayHours[lIndex]);
                else
                    return (0f);
            } else
            {
                float lFromHours = 0;
                if ((lIndex >= 0) && (lIndex < gAccWorkdayHours.Length)) lFromHours = gAccWorkdayHours[lIndex];

                // For example, hours 8, 8, 0, 0, 8 give sums 0, 8, 16, 16, 16, 24, so days 1 to 3
                // return 16 - 8 = 8; ends outside the cache are clamped.
                int lToIndex = lIndex + lLength;
                if (lToIndex >= gAccWorkdayHours.Length) lToIndex = gAccWorkdayHours.Length -1;
                return (gAccWorkdayHours[lToIndex] - lFromHours);
            }
        }
    }
}
