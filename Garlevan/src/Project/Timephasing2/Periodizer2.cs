/*
 * Spreads activity values over time per calendar and rolls periodized results up into reporting
 * periods. Periodize inserts each activity's first three values into a point series per calendar
 * ID, and GetDataCalendarHrs on that dictionary sums one value index between sorted cut-off dates.
 * The methods taking a PeriodizedDataCollection read it as one cell list per day from its
 * StartDate, map each day to a period end through the supplied delegate, aggregate into one item
 * per period end, then add zero items for period ends between the first and last day with data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garlevan.Project.Timephasing;

namespace Garlevan.Project.Timephasing2 {
    public class Periodizer2 : Periodizer {
        #region Delegates - Periodizer
        /// <summary>
        /// Maps a day to the end date of its reporting period; days giving the same end date are
        /// aggregated into one item.
        /// </summary>
        public delegate DateTime CalculatePeriodEndDelegate(DateTime pDate);
        #endregion
        #region Constructors - Periodizer2
        public Periodizer2() {
            CutOffs = new List<DateTime>();
        }
        #endregion
        #region Public Properties - Periodizer2
        public List<DateTime> CutOffs { get; private set; }
        #endregion
        #region Public Functions - Periodizer2
        /// <summary>
        /// Calendars must hold at least one entry, since the first is the fallback for activities
        /// whose CalendarID is not found. Activities outside MinDateLimit to MaxDateLimit or with
        /// Start after Finish are skipped, and each accepted activity must carry at least three
        /// values. The result always includes an entry under the empty Guid string, which stays
        /// empty unless a calendar uses that ID.
        /// </summary>
        public Dictionary<string, PeriodizedPoints> Periodize(ActivityCollection pActivities, PeriodizedPoints.InsertType pInsertType) {
            Dictionary<string, PeriodizedPoints> PeriodizedResultPerCalendar = new Dictionary<string, PeriodizedPoints>();
            PeriodizedPoints PeriodizedResult = new PeriodizedPoints();

            // Periodize for each calendar
            PeriodizedResultPerCalendar.Add(Guid.Empty.ToString(), PeriodizedResult);

            foreach (IPeriodizable Activity in pActivities) {
                if (Activity.Start >= MinDateLimit && Activity.Finish <= MaxDateLimit && Activity.Start <= Activity.Finish) {
                    // Set up the periodized results
                    ITimephaseCalendar Calendar = Calendars.First().Value;
                    PeriodizedPoints CalendarResult = null;


                    if (Calendars.ContainsKey(Activity.CalendarID))
                        Calendar = Calendars[Activity.CalendarID];

                    if (!PeriodizedResultPerCalendar.ContainsKey(Calendar.ID)) {
                        CalendarResult = new PeriodizedPoints();
                        PeriodizedResultPerCalendar.Add(Calendar.ID, CalendarResult);
                    } else
                        CalendarResult = PeriodizedResultPerCalendar[Calendar.ID];

                    // Do the periodization in one calendar per run (for example for one resource)
                    CalendarResult.Insert(Activity.Start, Activity.Finish, Activity.Values[0].Value, Activity.Values[1].Value, Activity.Values[2].Value, pInsertType);
                }
            }

            return PeriodizedResultPerCalendar;
        }

        /// <summary>
        /// For each non-empty series, walks the cut-offs in ascending order and, for each one not
        /// before pFrom, emits an item dated at it holding the sum of value pIndex over points in
        /// [previous cut-off, cut-off); an out-of-range pIndex adds nothing. With pFrom on the 1st
        /// and cut-offs on the 8th and 15th, the windows are [1st, 8th) and [8th, 15th). Items from
        /// all series share one list, so a date can repeat once per calendar.
        /// </summary>
        public List<TimephasedDataItem> GetDataCalendarHrs(Dictionary<string, PeriodizedPoints> pPeriodizedResultPerCalendar, DateTime pFrom, DateTime[] pCutOffDates, int pIndex) {

            List<TimephasedDataItem> Result = new List<TimephasedDataItem>();

            // Sorts the caller's array in place, so the caller sees it reordered.
            Array.Sort(pCutOffDates);

            foreach (string Key in pPeriodizedResultPerCalendar.Keys) {
                PeriodizedPoints PeriodizedResult = pPeriodizedResultPerCalendar[Key];

                ITimephaseCalendar Calendar = Calendars.First().Value;
                if (Calendars.ContainsKey(Key)) Calendar = Calendars[Key];


                if (PeriodizedResult.Count > 0) {
                    // Find the start date and checkin the data points from these dates
                    DateTime DateFrom = pFrom;
                    int jj = 0;

                    while (jj < pCutOffDates.Length) {
                        DateTime To = pCutOffDates[jj++];

                        // A cut-off before pFrom produces no item and leaves the window start at
                        // pFrom.
                        if (DateFrom <= To) {

                            double Hours = 0;
                            // GetBetweenData splits the stored series at both window edges, so
                            // each call can add boundary points to the dictionary's series.
                            IEnumerable<PeriodizedPoint<PeriodizedValues>> Series = PeriodizedResult.GetBetweenData(DateFrom, To);

                            foreach (PeriodizedPoint<PeriodizedValues> Point in Series) {
                                if (pIndex >= 0 && pIndex < Point.Data.Values.Length)
                                    Hours += Point.Data.Values[pIndex];
                            }

                            Result.Add(new TimephasedDataItem() { Value = Hours, Date = To });
                            DateFrom = To;
                        }
                    }
                }
            }

            return Result;
        }
        /// <summary>
        /// Averages value pDataIndex per period: each non-null cell adds to its period's item and
        /// to that item's cell count, and a final pass divides each item by its count. Three cells
        /// of 4, 6 and 8 in one week give 18 / 3 = 6. With pAccumulated, each item is first
        /// overwritten with the running total of all cells so far.
        /// </summary>
        public TimephasedDataCollection GetDataDividedByDays(PeriodizedDataCollection pRawData, int pDataIndex, CalculatePeriodEndDelegate pFunction, bool pDivideByHoursPerDay, bool pAccumulated) {
            TimephasedDataCollection Result = new TimephasedDataCollection();
            List<int> ContributingCellCounts = new List<int>();
            DateTime Min = DateTime.MaxValue;
            DateTime Max = DateTime.MinValue;
            double Sum = 0.0;

            // The time part of StartDate is dropped so period ends are computed from midnight
            // dates.
            DateTime Date = new DateTime(pRawData.StartDate.Year, pRawData.StartDate.Month, pRawData.StartDate.Day);
            int ii = 0;

            for (int RawDataIndex = 0; RawDataIndex < pRawData.Length; RawDataIndex++) {
                PeriodizedData PeriodData = pRawData[RawDataIndex];
                if (PeriodData != null) {

                    if (Date > Max) Max = Date;
                    if (Date < Min) Min = Date;

                    DateTime EndDate = pFunction(Date);

                    TimephasedDataItem DataItem = Result.GetItem(EndDate);
                    if (DataItem == null) {
                        DataItem = new TimephasedDataItem() { Date = EndDate, Value = 0.0 };
                        Result.Add(DataItem);
                        // Counts form a list parallel to Result's items and each cell increments
                        // the last entry, so they line up only while consecutive days map to the
                        // same period end, that is while pFunction never returns to an earlier
                        // period.
                        ContributingCellCounts.Add(0);
                    }

                    int jj = 0;
                    foreach (PeriodizedDataValue v in PeriodData.Values) {
                        if (v.Value != null) {
                            // Each non-null cell array must be longer than pDataIndex.
                            double Value = v.Value[pDataIndex];
                            DataItem.Value += Value;
                            ContributingCellCounts[ContributingCellCounts.Count - 1]++;
                            Sum += Value;
                        }
                        jj++;
                    }

                    if (pAccumulated) DataItem.Value = Sum;
                }
                Date = Date.AddDays(1.0);
                ii++;
            }

            // Add the periods that have no data
            for (DateTime DayIndex = Min; DayIndex < Max; DayIndex = DayIndex.AddDays(1.0)) {
                // Runs from the first day with data to the day before the last; if no day had
                // data, Min exceeds Max and nothing is added. Gap items get 0, or under
                // pAccumulated the value the collection reports as last before that day, plus a
                // zero count so they are not divided.
                DateTime EndDate = pFunction(DayIndex);
                if (Result.GetItem(EndDate) == null) {
                    double? DayValue = 0.0;
                    if (pAccumulated) DayValue = Result.GetLastValueBefore(DayIndex);
                    Result.Add(new TimephasedDataItem() { Date = EndDate, Value = DayValue });
                    ContributingCellCounts.Add(0);
                }
            }

            // The kk-th count belongs to the kk-th item only if Result enumerates items in the
            // order they were added.
            int kk = 0;
            foreach (TimephasedDataItem DataItem in Result) {

                int ContribCount = ContributingCellCounts[kk++];

                if (ContribCount > 0) {
                    DataItem.Value /= ContribCount;
                }
            }
            return Result;

        }
        /// <summary>
        /// Same daily binning as GetDataDividedByDays but returns plain sums of value pDataIndex
        /// per period, with 0 for period ends inside the data range that received no cells.
        /// </summary>
        public TimephasedDataCollection GetDataCalendarHrs(PeriodizedDataCollection pRawData, int pDataIndex, CalculatePeriodEndDelegate pFunction) {
            TimephasedDataCollection Result = new TimephasedDataCollection();

            DateTime Min = DateTime.MaxValue;
            DateTime Max = DateTime.MinValue;

            DateTime Date = new DateTime(pRawData.StartDate.Year, pRawData.StartDate.Month, pRawData.StartDate.Day);

            for (int ii = 0; ii < pRawData.Length; ii++) {
                PeriodizedData PeriodData = pRawData[ii];
                if (PeriodData != null) {

                    if (Date > Max) Max = Date;
                    if (Date < Min) Min = Date;

                    DateTime EndDate = pFunction(Date);

                    TimephasedDataItem DataItem = Result.GetItem(EndDate);
                    if (DataItem == null) {
                        DataItem = new TimephasedDataItem() { Date = EndDate, Value = 0.0 };
                        Result.Add(DataItem);
                    }

                    int jj = 0;
                    foreach (PeriodizedDataValue v in PeriodData.Values) {
                        if (v.Value != null) {
                            double Value = v.Value[pDataIndex];
                            DataItem.Value += Value;
                        }

                        jj++;
                    }
                }
                Date = Date.AddDays(1.0);
            }

            // Add the periods that have no data
            for (DateTime DayIndex = Min; DayIndex < Max; DayIndex = DayIndex.AddDays(1.0)) {
                DateTime EndDate = pFunction(DayIndex);
                if (Result.GetItem(EndDate) == null) {
                    double? DayValue = 0.0;
                    Result.Add(new TimephasedDataItem() { Date = EndDate, Value = DayValue });
                }
            }

            return Result;
        }

        /// <summary>
        /// Reports for each period the largest daily total, where a day's total sums every index of
        /// every non-null cell. Days totalling 5, 9 and 7 in one week give 9; because items start
        /// at 0, a period whose daily totals are all negative stays at 0.
        /// </summary>
        public TimephasedDataCollection GetDataMax(PeriodizedDataCollection pRawData, CalculatePeriodEndDelegate pFunction) {
            TimephasedDataCollection Result = new TimephasedDataCollection();

            DateTime Min = DateTime.MaxValue;
            DateTime Max = DateTime.MinValue;

            DateTime Date = new DateTime(pRawData.StartDate.Year, pRawData.StartDate.Month, pRawData.StartDate.Day);

            for (int ii = 0; ii < pRawData.Length; ii++) {
                PeriodizedData PeriodData = pRawData[ii];
                if (PeriodData != null) {

                    if (Date > Max) Max = Date;
                    if (Date < Min) Min = Date;

                    DateTime EndDate = pFunction(Date);

                    TimephasedDataItem DataItem = Result.GetItem(EndDate);
                    if (DataItem == null) {
                        DataItem = new TimephasedDataItem() { Date = EndDate, Value = 0.0 };
                        Result.Add(DataItem);
                    }

                    double Sum = 0d;
                    foreach (PeriodizedDataValue v in PeriodData.Values) {
                        if (v.Value != null) {
                            for (int jj = 0; jj < v.Value.Length; jj++)
                                Sum += v.Value[jj];
                        }
                    }
                    // A null item value is never replaced.
                    if (Sum > DataItem.Value && DataItem.Value != null)
                        DataItem.Value = Sum;
                }
                Date = Date.AddDays(1.0);
            }

            // Add the periods that have no data
            for (DateTime DayIndex = Min; DayIndex < Max; DayIndex = DayIndex.AddDays(1.0)) {
                DateTime EndDate = pFunction(DayIndex);
                if (Result.GetItem(EndDate) == null) {
                    double? NewValue = 0.0;
                    Result.Add(new TimephasedDataItem() { Date = EndDate, Value = NewValue });
                }
            }

            return Result;
        }
        #endregion
    }
}
