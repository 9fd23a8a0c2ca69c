/*
 * Turns calendar and spread-curve exports into timephasing objects. PrimaveraCalendar parses one
 * nested, parenthesised calendar string with regular expressions into per-weekday hours, zero-hour
 * weekend days and dated exceptions, then answers hour queries from those tables.
 * PrimaveraSpreadProfileInterface turns curve rows into spread profiles. SafranCalendarInterface
 * builds one SafranCalendar per work-pattern row and layers rest rows onto it as dated exceptions
 * or extra weekend days, which SafranCalendar checks before its base calendar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Garlevan.Project.Timephasing;

namespace Garlevan.Project.Timephasing.Interfaces {
    public class PrimaveraCalendar : TimephaseCalendar {
        #region Constants - Calendar
        /// <summary>
        /// The {…} placeholders are filled with the next-lower pattern in ParseCalendarData, so a
        /// day holds zero or more periods and each period holds exactly one start/finish pair.
        /// </summary>
        private const string DAY_PATTERN = @"(?<Days>\(0\|\|(?<Day>[1-7])\(\)\({PERIODEPATTERN}*\)\))";
        private const string PERIODE_PATTERN = @"(?<Period>\(0\|\|\d+\({TIMEPATTERN}\)\(\)\))";
        /// <summary>
        /// Matches two indicator|time pairs in a row; Indicator and Time get one capture per pair,
        /// which GetHours reads side by side by position.
        /// </summary>
        private const string TIME_PATTERN = @"((?<Indicator>[sf])\|(?<Time>\d{1,2}:\d{2})\|?){2}";
        private const string EXCEPTION_PATTERN = @"(?<Exception>\(0\|\|(?<ID>\d+)\(d\|(?<Date>\d+)\)\({PERIODEPATTERN}*\)\))";

        private const string DAYSOFWEEK_PATTERN = @"\(0\|\|DaysOfWeek\(\)\({DAYPATTERN}*\)\)";
        private const string EXCEPTIONS_PATTERN = @"\(0\|\|Exceptions\(\)\({EXCEPTIONPATTERN}*\)\)";
        #endregion
        #region Private Data - Calendar
        private Dictionary<DayOfWeek, float> gDayWorkingHours;
        #endregion
        #region Constructors - Calendar
        public PrimaveraCalendar(string pCalendarID, string pCalendarName, string pCalendarData, float? pWorkingHours)
            : base(pCalendarID) {
            gDayWorkingHours = new Dictionary<DayOfWeek, float>();
            WeekendDays = new DayOfWeek[] { };
            CalendarID = pCalendarID;
            CalendarName = pCalendarName;

            // Parsing must come first because the default below reads the parsed weekday hours; it
            // throws when no DaysOfWeek section is found.
            ParseCalendarData(pCalendarData);

            if (!pWorkingHours.HasValue) {
                // If no weekday hours were parsed the default stays 8; otherwise the first value
                // the dictionary enumerates replaces it.
                pWorkingHours = 8f;
                // Use the hours of the first working day
                if (DayWorkingHours.Values.Count > 0) {
                    foreach (float PossibleHours in DayWorkingHours.Values) {
                        pWorkingHours = PossibleHours;
                        break;
                    }
                }
            }

            WorkingHours = pWorkingHours.Value;
        }
        #endregion
        #region Public Properties - Calendar
        public Dictionary<DayOfWeek, float> DayWorkingHours {
            get { return gDayWorkingHours; }
        }
        #endregion
        #region Public Functions - Calendar
        /// <summary>
        /// A weekend day returns 0 even when an exception exists for that date; next comes an
        /// exception for the exact date, then the weekday's parsed hours, then WorkingHours for
        /// weekdays absent from the data. Exception keys are at midnight, so a pDate with a time
        /// part never matches one.
        /// </summary>
        public override float GetWorkingHours(DateTime pDate) {
            if (Array.Exists(WeekendDays, (v) => v == pDate.DayOfWeek))
                return 0f;
            else if (WorkhoursExceptions.ContainsKey(pDate))
                return WorkhoursExceptions[pDate];
            else if (gDayWorkingHours.ContainsKey(pDate.DayOfWeek))
                return gDayWorkingHours[pDate.DayOfWeek];
            else
                return WorkingHours;
        }
        #endregion
        #region Private Functions - Calendar
        /// <summary>
        /// Placeholders are expanded bottom-up so each section matches in one pass; every captured
        /// entry is then re-matched on its own to read its inner groups, which the section-level
        /// match pools across all entries.
        /// </summary>
        private void ParseCalendarData(string pCalendarData) {
            #region Set up the patterns
            string PERIODEPATTERN = PERIODE_PATTERN.Replace("{TIMEPATTERN}", TIME_PATTERN);
            string DAYPATTERN = DAY_PATTERN.Replace("{PERIODEPATTERN}", PERIODEPATTERN);

            string EXCEPTIONPATTERN = EXCEPTION_PATTERN.Replace("{PERIODEPATTERN}", PERIODEPATTERN);

            string APPLY_DAYSOFWEEK_PATTERN = DAYSOFWEEK_PATTERN.Replace("{DAYPATTERN}", DAYPATTERN);
            string APPLY_EXCEPTIONS_PATTERN = EXCEPTIONS_PATTERN.Replace("{EXCEPTIONPATTERN}", EXCEPTIONPATTERN);
            #endregion

            // The patterns allow no whitespace, so spaces, carriage returns, line feeds, tabs and
            // every .. pair are stripped before matching.
            string Source = pCalendarData
                .Replace(" ", "")
                .Replace("\r", "")
                .Replace("\n", "")
                .Replace("\t", "")
                .Replace("..", "");

            Match DaysOfWeek = Regex.Match(Source, APPLY_DAYSOFWEEK_PATTERN);
            Match Exceptions = Regex.Match(Source, APPLY_EXCEPTIONS_PATTERN);

            #region Find the week days
            if (DaysOfWeek.Success) {
                List<DayOfWeek> WeekDaysWithZeroHours = new List<DayOfWeek>();
                // Loop through the weekdays
                for (int ii = 0; ii < DaysOfWeek.Groups["Days"].Captures.Count; ii++) {
                    string Day = DaysOfWeek.Groups["Days"].Captures[ii].Value;

                    Match DayMatch = Regex.Match(Day, DAYPATTERN);

                    // Day numbers 1 to 7 become DayOfWeek 0 to 6, so 1 is Sunday and 7 is
                    // Saturday.
                    DayOfWeek DOW = (DayOfWeek)(int.Parse(DayMatch.Groups["Day"].Value) - 1);

                    // A day listed without periods is non-working: it goes into WeekendDays once
                    // and never enters the hours table.
                    if (!DayMatch.Groups["Period"].Success) {
                        if (!WeekDaysWithZeroHours.Contains(DOW))
                            WeekDaysWithZeroHours.Add(DOW);
                    } else {
                        // Loop through the period for the weekday
                        for (int jj = 0; jj < DayMatch.Groups["Period"].Captures.Count; jj++) {
                            // Period hours add up, so 08:00–12:00 plus 13:00–17:00 gives 4 + 4 =
                            // 8; a day listed twice also accumulates both entries.
                            string Period = DayMatch.Groups["Period"].Captures[jj].Value;

                            //Get the hours for the period
                            if (gDayWorkingHours.ContainsKey(DOW))
                                gDayWorkingHours[DOW] += GetHours(Period);
                            else
                                gDayWorkingHours[DOW] = GetHours(Period);
                        }
                    }
                }

                WeekendDays = WeekDaysWithZeroHours.ToArray();
                #endregion

                #region Find the calendar exceptions
                // Exceptions are read only inside the DaysOfWeek branch, so without that section
                // they are never applied and the method throws instead.
                if (Exceptions.Success) {
                    // Loop through the exceptions
                    for (int ii = 0; ii < Exceptions.Groups["Exception"].Captures.Count; ii++) {
                        string Exception = Exceptions.Groups["Exception"].Captures[ii].Value;

                        Match ExceptionMatch = Regex.Match(Exception, EXCEPTIONPATTERN);

                        // Serial 2 lands on the base date and each further unit adds one day; the
                        // result has no time part, matching the lookup in GetWorkingHours. An
                        // exception without periods keeps 0 hours, and a repeated date takes the
                        // later entry's hours.
                        DateTime Except = new DateTime(1900, 1, 1).AddDays(int.Parse(ExceptionMatch.Groups["Date"].Value) - 2);
                        float Hours = 0f;

                        //Check how much time has been excepted
                        for (int jj = 0; jj < ExceptionMatch.Groups["Period"].Captures.Count; jj++) {
                            string Period = ExceptionMatch.Groups["Period"].Captures[jj].Value;
                            Hours += GetHours(Period);
                        }

                        if (!WorkhoursExceptions.ContainsKey(Except))
                            WorkhoursExceptions.Add(Except, Hours);
                        else
                            WorkhoursExceptions[Except] = Hours;
                    }
                }
                #endregion
            } else {
                throw new Exception("Unrecognized calendar data");
            }
        }

        /// <summary>
        /// Hours between the s and f times of one period, or 0 when the pair cannot be read or one
        /// side is missing, such as two s entries. A finish at or before the start runs past
        /// midnight: s|22:00 f|06:00 gives -16 + 24 = 8, and equal times give 24.
        /// </summary>
        private float GetHours(string vPeriod) {
            TimeSpan? Start = null;
            TimeSpan? Finish = null;

            Match TimePeriodMatch = Regex.Match(vPeriod, TIME_PATTERN);

            if (TimePeriodMatch.Success) {
                // Loop through the time periods
                for (int ii = 0; ii < TimePeriodMatch.Groups["Time"].Captures.Count; ii++) {
                    string Indicator = TimePeriodMatch.Groups["Indicator"].Captures[ii].Value;
                    string Time = TimePeriodMatch.Groups["Time"].Captures[ii].Value;
                    switch (Indicator) {
                        case "s":
                            Start = TimeSpan.Parse(Time);
                            break;

                        case "f":
                            Finish = TimeSpan.Parse(Time);
                            break;

                        default:
                            break;
                    }
                }
            }

            if (Start.HasValue && Finish.HasValue) {
                float Hours = (float)Finish.Value.Subtract(Start.Value).TotalHours;

                if (Hours <= 0)
                    Hours += 24;

                if (Start == TimeSpan.Zero && Finish == TimeSpan.Zero)
                    Hours = 24f;

                return Hours;
            } else {
                return 0f;
            }
        }
        #endregion
        #region Public Properties - Calendar
        public string CalendarID { get; set; }
        public string CalendarName { get; set; }
        #endregion
    }

    public class PrimaveraSpreadProfileInterface {
        #region Functions - PrimaveraSpreadProfilInterface
        /// <summary>
        /// Keys are the mode name followed by curv_id, or the bare mode name for id 0; negative ids
        /// and empty curv_data are skipped. Any exception while handling a row, such as an
        /// unconvertible id or DBNull curv_data, is caught and written to debug output so the
        /// remaining rows still load. A null table yields an empty collection.
        /// </summary>
        public static SpreadProfileCollection GetSpreadProfiles(DataTable pSpreadProfiles, PredefinedSpreadProfile.InterpolationMode pProfileInterpolationMode) {
            SpreadProfileCollection Result = new SpreadProfileCollection();

            if (pSpreadProfiles != null) {
                foreach (DataRow Row in pSpreadProfiles.Rows) {
                    try {
                        int CurvID = Convert.ToInt32(Row["curv_id"]);
                        string key = pProfileInterpolationMode.ToString() + CurvID;
                        if (CurvID <= 0) key = pProfileInterpolationMode.ToString();

                        string CurvData = (string)Row["curv_data"];
                        if (CurvID >= 0 && !string.IsNullOrEmpty(CurvData)) {
                            PredefinedSpreadProfile SpreadProfile = new PredefinedSpreadProfile(pProfileInterpolationMode);
                            double StartValue = 0.0;
                            SpreadProfile.Steps = PrimaveraStringToCurveArray(CurvData, ref StartValue);
                            SpreadProfile.StartValue = StartValue;
                            Result.Add(key, SpreadProfile);
                        }
                    } catch (Exception) {
                        Debug.Print("Unable to create calendar for '{0}' ({1})", Row["curv_id"], Row["curv_data"]);
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// The first entry found in string order becomes pStartValue and is left out of the steps;
        /// the rest are ordered by index. For example
        /// (0||0(PctUsage|0)())(0||1(PctUsage|12.5)())(0||2(PctUsage|40)()) gives start 0 and steps
        /// [12.5, 40]. With no entries the array is empty and pStartValue is unchanged; a repeated
        /// later index makes SortedDictionary.Add throw.
        /// </summary>
        public static double[] PrimaveraStringToCurveArray(string vLine, ref double pStartValue) {

            SortedDictionary<int, double> Result = new SortedDictionary<int, double>();
            string LevelsPattern = @"\(0\|\|(?<Index>\d+)\(PctUsage\|(?<Value>\d+(\.\d+)?)\)\(\)\)";

            MatchCollection LevelsMatchCollection = Regex.Matches(vLine, LevelsPattern);
            bool First = false;

            foreach (Match LevelsMatch in LevelsMatchCollection) {
                int Index = int.Parse(LevelsMatch.Groups["Index"].Value, NumberFormatInfo.InvariantInfo);
                double Value = double.Parse(LevelsMatch.Groups["Value"].Value, NumberFormatInfo.InvariantInfo);

                if (First == false) {
                    pStartValue = Value;
                    First = true;
                } else
                    Result.Add(Index, Value);
            }

            double[] Rv = new double[Result.Values.Count];
            Result.Values.CopyTo(Rv, 0);

            return Rv;
        }
        #endregion
    }

    public class SafranCalendarInterface {
        #region Functions - SafranCalendarInterface
        public static CalendarCollection GetCalendars(DataTable pCalendarList, DataTable pCalendarRest) {
            CalendarCollection Result = new CalendarCollection();

            if (pCalendarList != null) {
                foreach (DataRow CalendarRow in pCalendarList.Rows) {
                    string wpn = Convert.ToString(CalendarRow["wpn"]);
                    SafranCalendar Calendar = new SafranCalendar(wpn,
                            Convert.ToSingle(CalendarRow["hours"]));
                    if (pCalendarRest != null) {
                        // The wpn is embedded in a DataTable filter expression, so single quotes
                        // are doubled to keep the literal intact.
                        foreach (DataRow RestRow in pCalendarRest.Select("wpn='" + wpn.Replace("'", "''") + "'")) {
                            object oRestFrom = RestRow["rest_from"];
                            object oRestUntil = RestRow["rest_until"];
                            object oDoW = RestRow["day_of_week"];
                            // Hours stay 0 unless an hours column exists and holds a value, which
                            // the unboxing cast requires to be stored as a double.
                            float Hours = 0;
                            if (RestRow.Table.Columns.Contains("hours") && !(RestRow["hours"] is DBNull)) {
                                Hours = (float)(double)RestRow["hours"];
                            }
                            // With both dates and a day code, every matching date in the inclusive
                            // range becomes an exception, and later rows overwrite earlier hours
                            // for the same date. The code is compared modulo 7 with DayOfWeek, so
                            // 0 and 7 mean Sunday and 1 to 6 Monday to Saturday, while 8 matches
                            // every date. Monday to the following Sunday with code 3 affects only
                            // the Wednesday.
                            if (oRestFrom is DateTime && oRestUntil is DateTime && oDoW != null && !(oDoW is DBNull)) {
                                for (DateTime RestDate = ((DateTime)oRestFrom).Date; RestDate <= ((DateTime)oRestUntil).Date; RestDate = RestDate.AddDays(1.0)) {
                                    int DoW = Convert.ToInt32(oDoW);
                                    if (DoW % 7 == (int)RestDate.DayOfWeek || DoW == 8) // 8 should be every workday
                                    {
                                        if (!Calendar.WorkhoursExceptions.ContainsKey(RestDate))
                                            Calendar.WorkhoursExceptions.Add(RestDate, Hours);
                                        else
                                            Calendar.WorkhoursExceptions[RestDate] = Hours;
                                    }
                                }
                            } else {
                                // Without dates, a row is a day off only when both hour columns
                                // exist, all four from/until fields are DBNull and a day code is
                                // present; any other row is ignored.
                                if (pCalendarRest.Columns.Contains("rest_from_hrs") && pCalendarRest.Columns.Contains("rest_until_hrs")) {
                                    object oRestFromHrs = RestRow["rest_from_hrs"];
                                    object oRestUntilHrs = RestRow["rest_until_hrs"];
                                    if (oRestFrom is DBNull && oRestUntil is DBNull && oRestFromHrs is DBNull && oRestUntilHrs is DBNull && oDoW != null && !(oDoW is DBNull)) { // Day off
                                        int DoW = Convert.ToInt32(oDoW);
                                        // The day is appended to a copy one slot larger; codes 1
                                        // to 6 map to Monday to Saturday and any other code,
                                        // including 0, 7 and 8, to Sunday. Repeated rows append
                                        // the same day again.
                                        DayOfWeek[] WeekendDays = new DayOfWeek[Calendar.WeekendDays.Length + 1];
                                        Calendar.WeekendDays.CopyTo(WeekendDays, 0);

                                        DayOfWeek CurrDayOfWeek = DayOfWeek.Sunday;
                                        if (DoW >= 1 && DoW <= 6)
                                            CurrDayOfWeek = (DayOfWeek)DoW;

                                        WeekendDays[WeekendDays.Length - 1] = CurrDayOfWeek;
                                        Calendar.WeekendDays = WeekendDays;
                                    }
                                }
                            }
                        }
                    }
                    Result.Add(Calendar.WorkPattern.ToString(), Calendar);
                }
            }

            return Result;
        }
        #endregion
    }

    public class SafranCalendar : TimephaseCalendar {
        #region Constructors - SafranCalendar
        public SafranCalendar(string pWorkPattern, float pWorkHours) : base(pWorkPattern, pWorkHours) {
            WorkPattern = pWorkPattern;
        }
        #endregion
        #region Public Properties - SafranCalendar
        public string WorkPattern { get; set; }
        #endregion
        #region Public Functions - SafranCalendar
        /// <summary>
        /// Days added as weekend days by GetCalendars return 0 before the base calendar is
        /// consulted.
        /// </summary>
        public override float GetWorkingHours(DateTime pDate) {
            if (Array.Exists(WeekendDays, (v) => v == pDate.DayOfWeek))
                return 0f;
            else
                return base.GetWorkingHours(pDate);
        }
        #endregion
    }
}
