/*
 * Spreads activities across days using each activity's calendar and the shared spread profiles,
 * then reduces the day-indexed result to dated values. Periodize hands each activity that lies
 * within the date limits to its calendar, falling back to the first calendar, and merges every
 * result into one collection. The GetData overloads walk that collection one day at a time from
 * its start date. They group days by a period-start function, can divide by calendar working hours
 * and can accumulate. Finally they add items for days in the data range whose period got none.
 */
using System;
using Garlevan.Graphics;
using System.Linq;

namespace Garlevan.Project.Timephasing
{
    public class Periodizer
    {
        /// <summary>
        /// Periodize skips any activity whose start or finish is not strictly inside these limits.
        /// The same limits are also passed to each calendar.
        /// </summary>
        DateTime gMinDateLimit = new DateTime(1950, 1, 1);
        DateTime gMaxDateLimit = new DateTime(2050, 1, 1);



        public Periodizer()
        {
            Profiles = new SpreadProfileCollection();
            Calendars = new CalendarCollection();
        }

        public CalendarCollection Calendars { get; private set; }

        public SpreadProfileCollection Profiles { get; private set; }

        public DateTime MinDateLimit 
        { 
            get
            {
                return this.gMinDateLimit;
            }
            set
            {
                this.gMinDateLimit = value;
            }
        }

        public DateTime MaxDateLimit
        {
            get
            {
                return this.gMaxDateLimit;
            }
            set
            {
                this.gMaxDateLimit = value;
            }
        }
        
        public PeriodizedDataCollection Periodize(ActivityCollection pActivities, string pSplitField)
        {
            // The collection is sized by the calendar count. GetData later treats a day's n-th
            // value as belonging to the n-th calendar key.
            PeriodizedDataCollection lPeriodizedData = new PeriodizedDataCollection(Calendars.Keys.Count);

            foreach (IPeriodizable lActivity in pActivities)
            {
                if (lActivity.Start > MinDateLimit &&
                    lActivity.Start < MaxDateLimit &&
                    lActivity.Finish > MinDateLimit &&
                    lActivity.Finish < MaxDateLimit)
                {
                    // This is the fallback when the activity's calendar id is not a key. First
                    // throws if Calendars is empty, so at least one calendar must be loaded before
                    // any activity within the limits arrives.
                    ITimephaseCalendar lCalendar = Calendars.First().Value;

                    if (Calendars.ContainsKey(lActivity.CalendarID))
                        lCalendar = Calendars[lActivity.CalendarID];
                    PeriodizedDataCollection lPeriodizedActivityData = lCalendar.Periodize(lActivity, Calendars, Profiles, MinDateLimit, MaxDateLimit);


                    lPeriodizedData.Merge(lPeriodizedActivityData);
                }
            }
            return lPeriodizedData;
        }

        /// <summary>
        /// Uses the identity period function, so each day is its own period, with no hour division
        /// and no accumulation.
        /// </summary>
        public TimephasedDataCollection GetData(PeriodizedDataCollection pRawData, int pDataIndex, string pSplitValue)
        {
            return GetData(pRawData, pDataIndex, pSplitValue, delegate(DateTime pDate) { return pDate; }, false, false);
        }

        /// <summary>
        /// Returns one item per period start, in the order the periods are first reached, plus the
        /// fill items added at the end. When accumulating, each period holds the running total up
        /// to its last contributing day.
        /// </summary>
        public TimephasedDataCollection GetData(PeriodizedDataCollection pRawData, int pDataIndex, string pSplitValue, 
                                                CalculatePeriodStartDelegate pFunction, bool pDivideByHoursPerDay, bool pAccumulated)
        {
            TimephasedDataCollection lData = new TimephasedDataCollection();

            DateTime lMin = DateTime.MaxValue, lMax = DateTime.MinValue;

            double lAccumulatedValue = 0;

            // The time of day is dropped so that day keys and period keys compare as whole dates.
            DateTime lStartDate = new DateTime(pRawData.StartDate.Year, pRawData.StartDate.Month, pRawData.StartDate.Day);

            // get sum of data
            for (int i = 0; i < pRawData.Length; i++)
            {
                PeriodizedData lPeriodizedData = pRawData[i];

                if (lPeriodizedData != null)
                {
                    // lMin and lMax record the first and last days that have data. They bound the
                    // fill loop below; with no data at all that loop never runs.
                    if (lStartDate > lMax)
                        lMax = lStartDate;
                    if (lStartDate < lMin)
                        lMin = lStartDate;

                    // Example: with a month-start function, 17 March maps to 1 March, so every
                    // March day adds into the same item.
                    DateTime lDistributionStart = pFunction(lStartDate);
                    TimephasedDataItem lData1 = lData.GetItem(lDistributionStart);
                    DateTime lEnd = lStartDate;

                    // lEnd moves forward while the next day still maps to the same period, so the
                    // hour lookup runs from the period start to the period's last day. With the
                    // identity function it stays on the current day.
                    if (pDivideByHoursPerDay)
                        while (pFunction(lEnd.AddDays(1)) == lDistributionStart)
                            lEnd = lEnd.AddDays(1);

                    if (lData1 == null)
                    {
                        lData1 = new TimephasedDataItem() { Date = lDistributionStart, Value = 0 };
                        lData.Add(lData1);
                    }

                    if (lData1 != null)
                    {
                        int lValueCount = 0;
                        foreach (PeriodizedDataValue lValue in lPeriodizedData.Values)
                        {
                            if (lValue.Value != null)
                            {
                                double lNewValue = lValue.Value[pDataIndex];

                                if (pDivideByHoursPerDay)
                                {
                                    // Values are paired with calendars by position in key order. A
                                    // day holding more values than there are calendars makes this
                                    // index go out of range.
                                    ITimephaseCalendar lCalendar1 = Calendars[Calendars.Keys.ToArray()[lValueCount]];

                                    float[] lHoursPerDay = lCalendar1.GetWorkdayHours(lDistributionStart, lEnd);

                                    double lScale = lCalendar1.GetHoursInPeriod(lDistributionStart, lEnd);

                                    // If the calendar reports no hours, the number of days times
                                    // WorkingHours is used instead; for example, 7 days at 8 hours
                                    // gives 56. This cast requires the calendar to be a
                                    // TimephaseCalendar.
                                    if (lScale == 0)
                                    {
                                        lScale = ((lEnd - lDistributionStart).Days + 1) * ((TimephaseCalendar)lCalendar1).WorkingHours;
                                    }

                                    // A zero or negative scale leaves the value undivided.
                                    if (lScale > 0)
                                        lNewValue /= lScale;

                                }

                                lData1.Value += lNewValue;
                                lAccumulatedValue += lNewValue;
                            }
                            lValueCount++;
                        }

                        // The running total covers every day so far, not only this period, and it
                        // replaces the period's own sum.
                        if (pAccumulated)
                            lData1.Value = lAccumulatedValue;
                    }
                }

                // The day advances even for null entries, so position i always means StartDate
                // plus i days.
                lStartDate = lStartDate.AddDays(1);
            }

            // fill in missing fields.


            for (DateTime d = lMin; d < lMax; d = d.AddDays(1))
            {
                // A missing period is detected by its period start, but the new item is dated with
                // the day itself, not the period start.
                DateTime lD = pFunction(d);

                if (lData.GetItem(lD) == null)
                {
                    double? lValue = 0;

                    // In accumulated mode a gap carries the nearest earlier item's value, or 0
                    // when there is none.
                    if (pAccumulated)
                        lValue = lData.GetLastValueBefore(d);

                    lData.Add(new TimephasedDataItem() { Date = d, Value = lValue });
                }
            }

            return lData;
        }


        /// <summary>
        /// Uses the identity period function, with no hour division and no accumulation.
        /// </summary>
        public TimephasedDataCollection GetData(PeriodizedDataCollection pRawData, int pDataIndex)
        {
            return GetData(pRawData, pDataIndex, delegate(DateTime pDate) { return pDate; }, false, false);
        }

        /// <summary>
        /// Runs the same steps as the overload that takes a split value, without that argument.
        /// </summary>
        public TimephasedDataCollection GetData(PeriodizedDataCollection pRawData, int pDataIndex, 
                                                CalculatePeriodStartDelegate pFunction, bool pDivideByHoursPerDay, bool pAccumulated)
        {
            TimephasedDataCollection lData = new TimephasedDataCollection();

            DateTime lMin = DateTime.MaxValue, lMax = DateTime.MinValue;

            double lAccumulatedValue = 0;
            DateTime lStartDate = new DateTime(pRawData.StartDate.Year, pRawData.StartDate.Month, pRawData.StartDate.Day);

            // get sum of data
            for (int i = 0; i < pRawData.Length; i++)
            {
                PeriodizedData lPeriodizedData = pRawData[i];

                if (lPeriodizedData != null)
                {
                    if (lStartDate > lMax)
                        lMax = lStartDate;
                    if (lStartDate < lMin)
                        lMin = lStartDate;

                    DateTime lDistributionStart = pFunction(lStartDate);
                    TimephasedDataItem lData1 = lData.GetItem(lDistributionStart);
                    DateTime lEnd = lStartDate;

                    if (pDivideByHoursPerDay)
                        while (pFunction(lEnd.AddDays(1)) == lDistributionStart)
                            lEnd = lEnd.AddDays(1);

                    if (lData1 == null)
                    {
                        lData1 = new TimephasedDataItem() { Date = lDistributionStart, Value = 0 }; 
                        lData.Add(lData1);
                    }
                    int lValueCount = 0;
                    foreach (PeriodizedDataValue lValue in lPeriodizedData.Values)
                    {
                        if (lValue.Value != null)
                        {
                            double lNewValue = lValue.Value[pDataIndex];

                            if (pDivideByHoursPerDay)
                            {
                                // Values are paired with calendars by position in the key order,
                                // as in the other overload.
                                ITimephaseCalendar lCalendar1 = Calendars[Calendars.Keys.ToArray()[lValueCount]];

                                float[] lHoursPerDay = lCalendar1.GetWorkdayHours(lDistributionStart, lEnd);

                                double lScale = lCalendar1.GetHoursInPeriod(lDistributionStart, lEnd);

                                if (lScale == 0)
                                {
                                    lScale = ((lEnd - lDistributionStart).Days + 1) * ((TimephaseCalendar)lCalendar1).WorkingHours;
                                }

                                if (lScale > 0)
                                    lNewValue /= lScale;

                            }
                            lData1.Value += lNewValue;
                            lAccumulatedValue += lNewValue;
                        }
                        lValueCount++;
                    }

                    if (pAccumulated)
                        lData1.Value = lAccumulatedValue;
                }

                lStartDate = lStartDate.AddDays(1);
            }

            // fill in missing fields.


            for (DateTime d = lMin; d < lMax; d = d.AddDays(1))
            {
                DateTime lD = pFunction(d);

                if (lData.GetItem(lD) == null)
                {
                    double? lValue = 0;

                    if (pAccumulated)
                        lValue = lData.GetLastValueBefore(d);

                    lData.Add(new TimephasedDataItem() { Date = d, Value = lValue });
                }
            }
            
            return lData;
        }

        /// <summary>
        /// Maps a day to the start of the period it belongs to. GetData sums days that map to the
        /// same result.
        /// </summary>
        public delegate DateTime CalculatePeriodStartDelegate(DateTime pDate);
    }
}
