/*
 * Holds timephased values as one slot per day from StartDate, where each slot is a PeriodizedData
 * keeping one value array per calendar index. The collection grows at either end through
 * AdjustArraySize, which Merge and TimephaseCalendar.Periodize call before writing. Merge adds
 * another collection's arrays day by day, and MultiplyByFactor scales existing arrays by each
 * activity's values. Slots and value arrays start null and are created on first write.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garlevan.Project.Timephasing
{
    /// <summary>
    /// Contains the data for a PeriodizedDataCollection, partitioned
    /// by calendar
    /// This enables aggregation by date and also by calendar AND (this is the 
    /// one that is hard) an aggregatation of each date by calendar without
    /// modifying the specifics by calendar.
    /// </summary>
    public class PeriodizedDataCollection
    {
        /// <summary>
        /// An empty collection has StartDate at MaxValue and EndDate at MinValue, so GetIndex
        /// returns -1 for every date until a range is set.
        /// </summary>
        private DateTime gStartDate = DateTime.MaxValue;
        private DateTime gEndDate = DateTime.MinValue;
        private int gNoCalendars = 0;
        private PeriodizedData[] gPeriodizedDataArray = null;

        public PeriodizedDataCollection(int pNoCalendars)
        {
            gNoCalendars = pNoCalendars;
        }

        public PeriodizedDataCollection(int pNoCalendars, DateTime pFrom, DateTime pTo) : this(pNoCalendars)
        {
            System.Diagnostics.Debug.Assert((pFrom.Year > 1900 && pTo.Year < 2100));
            gStartDate = pFrom;
            // Creates one slot per day inclusive: pFrom and pTo three days apart give 4 slots, and
            // EndDate is the last day itself.
            gPeriodizedDataArray = new PeriodizedData[(pTo - pFrom).Days + 1];
            this.EndDate = pTo;
        }

        public DateTime StartDate { get { return (gStartDate); } }
        public DateTime EndDate { get { return (gEndDate); } private set { gEndDate = value; } }
        public int NoCalendars { get { return (gNoCalendars); } }
        public PeriodizedData this[int i] { get { return (gPeriodizedDataArray[i]); } set { gPeriodizedDataArray[i] = value; } }
        public int Length { get { if (gPeriodizedDataArray != null) return (gPeriodizedDataArray.Length); else return 0; } }

        /// <summary>
        /// Get referential index from date
        /// </summary>
        /// <param name="pDateTime"></param>
        /// <returns></returns>
        public int GetIndex(DateTime pDateTime)
        {
            int lReturn = -1;
            if ((pDateTime >= gStartDate) && (pDateTime <= this.EndDate))
            {
                // Days truncates, so with a midnight StartDate any moment of a day maps to that
                // day's slot.
                return ((pDateTime - gStartDate).Days);
            }
            return (lReturn);
        }

        public void AdjustArraySize(DateTime pStartDate, int pLength)
        {
            System.Diagnostics.Debug.Assert((pLength < 10000), string.Format("Timephazed array can have max 10,000 entries - found: {0}. (StartDate: {1})", pLength, pStartDate));
            System.Diagnostics.Debug.Assert((pStartDate.Year < 2099));
            if (gPeriodizedDataArray == null)
            {
                // Create from scratch
                gPeriodizedDataArray = new PeriodizedData[(pLength > 0 ? pLength : 1)];
                // A non-positive length still gets one slot, and here EndDate becomes the day
                // after the last slot.
                gStartDate = pStartDate;
                System.Diagnostics.Debug.Assert((gEndDate < new DateTime(9000, 1, 1)));
                this.EndDate = gStartDate.AddDays(this.Length);
            } else if (pStartDate < this.StartDate)
            {
                // Existing slots are copied to the end of a larger array so they keep their dates;
                // for example start D with length 10, called with D-3, gives start D-3 and length
                // 13.
                int lArrayDaysToPrepend = (this.StartDate - pStartDate).Days;
                PeriodizedData[] lNewArray = new PeriodizedData[lArrayDaysToPrepend + this.Length];
                gPeriodizedDataArray.CopyTo(lNewArray, lArrayDaysToPrepend); 
                gStartDate = pStartDate;
                gPeriodizedDataArray = lNewArray;
                gEndDate = gStartDate.AddDays(this.Length);
                System.Diagnostics.Debug.Assert((gEndDate < new DateTime(9000, 1, 1)));
            }
            if (pLength > 0)
            {
                DateTime lEndDate = pStartDate.AddDays(pLength);
                // Grows the end so it covers pLength days from pStartDate; from start D with
                // length 10, a call with D+8 and 5 needs 13 slots. Existing data keeps its
                // indexes.
                int lPostLength = (lEndDate - gStartDate).Days;
                if (lPostLength > this.Length)
                {
                    PeriodizedData[] lNewArray = new PeriodizedData[lPostLength];
                    gPeriodizedDataArray.CopyTo(lNewArray, 0);
                    gPeriodizedDataArray = lNewArray;
                    this.EndDate = gStartDate.AddDays(this.Length);
                    System.Diagnostics.Debug.Assert((gEndDate < new DateTime(9000, 1, 1)));
                }
            }
        }

        public void Merge(PeriodizedDataCollection pNewData)
        {
            // First adjust array size
            if (gPeriodizedDataArray == null)
            {
                // The first merge takes the incoming start and length directly.
                gPeriodizedDataArray = new PeriodizedData[pNewData.Length];
                gStartDate = pNewData.StartDate;
                System.Diagnostics.Debug.Assert((gEndDate < new DateTime(9000, 1, 1)));
                this.EndDate = gStartDate.AddDays(this.Length);
            } else
            {
                AdjustArraySize(pNewData.StartDate, pNewData.Length);
            }
            // Now merge - these two are probably different sizes
            int lOffset = (pNewData.StartDate - this.StartDate).Days;
            // After resizing, this collection starts no later than pNewData, so day i of pNewData
            // lands in slot i plus a non-negative offset.
            DateTime lCurrentDate = pNewData.StartDate;
            for (int i = 0; i < pNewData.Length; i++)
            {
                if (pNewData[i] != null)
                {
                    if (gPeriodizedDataArray[i+lOffset] == null)
                    {
                        this[i + lOffset] = new PeriodizedData(lCurrentDate, this.NoCalendars);
                    }
                    PeriodizedData lData = this[i + lOffset];
                    foreach (PeriodizedDataValue lValue in pNewData[i].Values)
                    {
                        // Adds element-wise into the same calendar index; see PeriodizedData.Merge
                        // for the rules on length.
                        lData.Merge(lValue.Key, lValue.Value);
                    }
                }
                lCurrentDate = lCurrentDate.AddDays(1);
            }
        }

        /// <summary>
        /// Apply Day by Day multiplication factor to activities
        /// </summary>
        /// <param name="pActivities"></param>
        public void MultiplyByFactor(ActivityCollection pActivities)
        {
            if (gPeriodizedDataArray == null) return;
            foreach (IPeriodizable lActivity in pActivities)
            {
                // An activity that begins before StartDate is clamped to index 0 and its dates
                // start at StartDate, so each day stays on its own slot.
                int lAbsStartIndex = Math.Max((lActivity.Start - this.StartDate).Days,0);
                DateTime lCurrentDate = (lActivity.Start < this.StartDate) ? this.StartDate : lActivity.Start;
                int lDayIndex = 0;
                for (; (lCurrentDate <= lActivity.Finish) && !((lAbsStartIndex+lDayIndex) >= gPeriodizedDataArray.Length); lCurrentDate = lCurrentDate.AddDays(1), lDayIndex++)
                {
                    // Missing days are created empty so a slot exists; with null value arrays,
                    // multiplying changes nothing.
                    if (gPeriodizedDataArray[lDayIndex+lAbsStartIndex] == null)
                    {
                        this[lDayIndex+lAbsStartIndex] = new PeriodizedData(lCurrentDate, this.NoCalendars);
                    }
                    PeriodizedData lData = this[lDayIndex+lAbsStartIndex];
                    // One factor per activity value, in Values order; each calendar array must
                    // have at least that many entries.
                    double [] lValues = new double[lActivity.Values.Length];
                    for (int i=0; i<lActivity.Values.Length; i++) lValues[i] = lActivity.Values[i].Value;
                    lData.MultiplyByFactor(lValues);
                }
            }
        }

        public void FindMinMaxDates(out DateTime pMinDate, out DateTime pMaxDate) 
        {
            pMinDate = StartDate;
            // pMaxDate is the day after the last slot.
            pMaxDate = this.StartDate.AddDays(this.Length);
        }
    }

    /// <summary>
    /// One data point in the PeriodizedDataCollection
    /// The Data is organized by Calendar/Cost or Quantity id
    /// </summary>
    public class PeriodizedData
    {
        /// <summary>
        /// Creates pSize calendar entries keyed 0 to pSize-1, each with a null array until the
        /// first merge.
        /// </summary>
        public PeriodizedData(DateTime pDate, int pSize)
        {
            this.Date = pDate;
            this.Values = new PeriodizedDataValue[pSize];
            for (int i = 0; i < pSize; i++) this.Values[i] = new PeriodizedDataValue(i);
        }

        public DateTime Date { get; set; }
        public PeriodizedDataValue[] Values { get; internal set; }

        public void Merge(int pCalendarAndSplit, double[] pValues)
        {
            if (pValues == null) return;
            // The array is sized by the first merge, and a later pValues longer than it throws
            // IndexOutOfRangeException.
            if (Values[pCalendarAndSplit].Value == null) Values[pCalendarAndSplit].Value = new double[pValues.Length];

            for (int j = 0; j < pValues.Length; j++)
            {
                Values[pCalendarAndSplit].Value[j] += pValues[j];
            }
        }

        public void Merge(int pCalendarAndSplit, int pValueIndex, double pValue, int pValueLength)
        {
            // Allocates pValueLength entries on first use, and an index outside the array is
            // ignored.
            if (Values[pCalendarAndSplit].Value == null) Values[pCalendarAndSplit].Value = new double[pValueLength];
            if ((Values[pCalendarAndSplit].Value != null) && (pValueIndex < Values[pCalendarAndSplit].Value.Length)) Values[pCalendarAndSplit].Value[pValueIndex] += pValue;
        }

        public void MultiplyByFactor(double[] pFactors)
        {
            // Null factors or null value arrays leave the data unchanged; factor i scales entry i
            // of every calendar's array.
            if (pFactors == null) return;
            foreach (PeriodizedDataValue lData in this.Values)
            {
                if ((lData != null) && (lData.Value != null))
                {
                    for (int i = 0; i < pFactors.Length; i++)
                    {
                        lData.Value[i] *= pFactors[i];
                    }
                }
            }
        }
    }

    /// <summary>
    /// One period
    /// </summary>
    public class PeriodizedDataValue
    {
        public int Key { get; private set; }        // Key for the data (usually CalendarAndSplit index)
        public double[] Value { get; set; }         // Data array 

        public PeriodizedDataValue(int pKey)
        {
            this.Key = pKey;
        }
    }
}
