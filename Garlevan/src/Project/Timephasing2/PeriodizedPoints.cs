/*
 * Stores dated points, each holding an array of numbers, and turns one slot of them into
 * per-period figures between cut-off dates. The Add overloads create points, and Insert adjusts
 * existing points over a date range; both work through the generic base's collection. GetData
 * treats the chosen slot as a value that holds from each point's date until the next point. For
 * each period between consecutive sorted cut-offs, it weights that value by the share of the
 * period's minutes or, when given a calendar, by the working hours from GetHoursInPeriod.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garlevan.Project.Timephasing;

namespace Garlevan.Project.Timephasing2
{
    public class PeriodizedPoints : PeriodizedPoints<PeriodizedValues>
    {
        #region NestedTypes
        /// <summary>
        /// Selects whether Insert adds its numbers to the existing slots or multiplies the slots by
        /// them.
        /// </summary>
        public enum InsertType
        {
            Add,
            Myltiply
        }
        #endregion

        #region Public
        /// <summary>
        /// Changes only the points that GetBetweenData returns for the range and creates none. Each
        /// non-null argument updates its slot 0, 1 or 2 on every such point, and a null leaves that
        /// slot as it is; with an argument of 2, a slot holding 5 becomes 7 under Add and 10 under
        /// Myltiply.
        /// </summary>
        public void Insert(DateTime pFrom,DateTime pTo,double? pValue1, double? pValue2, double? pValue3,PeriodizedPoints.InsertType pInsertType)
        {
            var v = GetBetweenData(pFrom, pTo);

            foreach (var item in v)
            {
                if (pInsertType == PeriodizedPoints.InsertType.Add)
                {
                    if (pValue1 != null)
                        item.Data.Values[0] += (double)pValue1;
                    if (pValue2 != null)
                        item.Data.Values[1] += (double)pValue2;
                    if (pValue3 != null)
                        item.Data.Values[2] += (double)pValue3;
                }
                else if (pInsertType == PeriodizedPoints.InsertType.Myltiply)
                {
                    if (pValue1 != null)
                        item.Data.Values[0] *= (double)pValue1;
                    if (pValue2 != null)
                        item.Data.Values[1] *= (double)pValue2;
                    if (pValue3 != null)
                        item.Data.Values[2] *= (double)pValue3;
                }
            }
        }

        /// <summary>
        /// Each overload wraps the date and one to three numbers into a single point and passes it
        /// to the base Add.
        /// </summary>
        public void Add(DateTime pFrom, double pValue1)
        {
            Add(new PeriodizedPoint<PeriodizedValues>(pFrom, new PeriodizedValues(pValue1)));
        }
        public void Add(DateTime pFrom, double pValue1, double pValue2)
        {
            Add(new PeriodizedPoint<PeriodizedValues>(pFrom, new PeriodizedValues(pValue1,pValue2)));
        }
        public void Add(DateTime pFrom, double pValue1, double pValue2, double pValue3)
        {
            Add(new PeriodizedPoint<PeriodizedValues>(pFrom, new PeriodizedValues(pValue1,pValue2,pValue3)));
        }

        public List<TimephasedDataItem> GetData(DateTime[] pCutOffDates,int pIndex)
        {
            return GetData(pCutOffDates, pIndex, null);
        }
        /// <summary>
        /// Gives one item per period up to the last cut-off; pIndex must index every point's
        /// Values. Fewer than two cut-offs, no points, or every cut-off after the first lying
        /// before the earliest point all give an empty list.
        /// </summary>
        public List<TimephasedDataItem> GetData(DateTime[] pCutOffDates, int pIndex, ITimephaseCalendar pCalendar)
        {
            var accumulate = false;
            var ret = new List<TimephasedDataItem>();

            // Sorts the caller's array in place, so the caller sees it reordered.
            Array.Sort(pCutOffDates);
            // Ascending by date; points sharing a date come out in reverse enumeration order, so
            // the one enumerated first is read last and its value is the one carried.
            var reversed = this.OrderByDescending(v => v.From).Reverse();
            var last = reversed.LastOrDefault();
            var array = reversed.ToArray();

            if (pCutOffDates.Length == 0 || array.Length == 0)
                return ret;
            // A closing point at the latest date is never consumed, so the last step holds on to the
            // last cut-off.
            array = array.Concat(new[] { new PeriodizedPoint<PeriodizedValues>(DateTime.MaxValue, null) }).ToArray();

            int cutOffIndex = 0;
            int pointIndex = 0;

            DateTime previousCutOff = pCutOffDates[cutOffIndex++];


            bool found = false;
            var firstPoint = array[pointIndex];
            // Skips leading periods that end before the first point, so output begins at the
            // period holding the first point, or at the first period when that point comes before
            // the first cut-off.
            while (cutOffIndex < pCutOffDates.Length && !found)
            {
                DateTime cutOff = pCutOffDates[cutOffIndex];

                found = cutOff >= firstPoint.From;
                if (!found)
                {
                    cutOffIndex++;
                    previousCutOff = cutOff;
                }
            }


            if (found)
            {

                var lastPointDate = new DateTime(1950, 1, 1);
                // Time before the first point counts at zero.
                double lastValue = 0d;
                // Points before the first period only set the value it opens with.
                while (array[pointIndex].From < pCutOffDates[cutOffIndex - 1])
                    lastValue = array[pointIndex++].Data.Values[pIndex];
                while (cutOffIndex < pCutOffDates.Length && pointIndex < array.Length)
                {
                    DateTime periodEnd = pCutOffDates[cutOffIndex];
                    
                    DateTime periodStart = pCutOffDates[Math.Max(0, cutOffIndex - 1)];

                    // Floored at one minute so duplicate cut-offs do not divide by zero; such a
                    // zero-length period emits 0.
                    float periodMinutes = (float)Math.Max((periodEnd - periodStart).TotalMinutes,1d);
                    var point = array[pointIndex];
                    double value = 0;

                    // A point strictly inside the period closes the stretch from the period start
                    // at the old value, then becomes the start so that stretch is not counted
                    // twice.
                    if (point.From > periodStart && point.From < periodEnd)
                    {
                        if (!accumulate)
                        {
                            if (pCalendar == null)
                                value = (float)(point.From - periodStart).TotalMinutes / periodMinutes * lastValue;
                            else
                                value = lastValue * pCalendar.GetHoursInPeriod(periodStart, point.From);
                        }
                        periodStart = point.From;
                    }
                    // No point before the period end: the whole period takes the carried value and
                    // the cut-off advances, leaving the point for the next period.
                    if (point.From >= periodEnd)
                    {
                        if (!accumulate)
                        {
                            // Without a calendar, each span adds its share of the period's
                            // minutes, computed in float, times the carried value, which gives a
                            // time-weighted average; with a calendar, it adds the value times the
                            // working hours, not divided by the period length.
                            if (pCalendar == null)
                                value += (float)(periodEnd - periodStart).TotalMinutes / periodMinutes * lastValue;
                            else
                                value += lastValue * pCalendar.GetHoursInPeriod(periodStart, periodEnd);
                        }
                       
                        cutOffIndex++;
                    }
                    else
                    {
                        if (!accumulate)
                            value += (float)(point.From - periodStart).TotalMinutes / periodMinutes * lastValue * (pCalendar == null ? 1f : pCalendar.GetHoursInPeriod(periodStart, point.From));
                        else
                            value += point.Data.Values[pIndex];

                        pointIndex++;
                        lastValue = point.Data.Values[pIndex];
                        lastPointDate = point.From;
                        // Adds the carried value over each gap between points inside the period;
                        // the first point at or past the period end adds the tail up to the end
                        // and advances the cut-off without being consumed, which ends the walk.
                        while (pointIndex < array.Length && point.From < periodEnd)
                        {
                            point = array[pointIndex];
                            if (point.From < periodEnd)
                            {
                                if (!accumulate)
                                {
                                    if (pCalendar == null)
                                        value += (float)(point.From - lastPointDate).TotalMinutes / periodMinutes * lastValue;
                                    else
                                        value += lastValue * pCalendar.GetHoursInPeriod(lastPointDate, point.From);
                                }
                                else
                                    value += point.Data.Values[pIndex];
                                pointIndex++;
                                lastValue = point.Data.Values[pIndex];
                                lastPointDate = point.From;
                            }
                            else
                            {
                                if (!accumulate)
                                {
                                    if (pCalendar == null)
                                        value += (float)(periodEnd - lastPointDate).TotalMinutes / periodMinutes * lastValue;
                                    else
                                        value += lastValue * pCalendar.GetHoursInPeriod(lastPointDate, periodEnd);
                                }
                                cutOffIndex++;

                            }
                        }
                    }

                    // Example without a calendar: cut-offs on day 0 and day 30 and one point on
                    // day 10 with value 6; zero covers 10 of the 30 days and 6 covers the other
                    // 20, giving 4, dated day 29, the day before the closing cut-off.
                    ret.Add(new TimephasedDataItem()
                    {
                        Value = value,
                        Date = periodEnd.AddDays(-1)
                    });

                    periodStart = periodEnd;
                }
            }

            return ret;
        }
        #endregion
    }
}
