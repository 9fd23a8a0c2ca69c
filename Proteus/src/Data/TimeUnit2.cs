using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using BRAVEBEX.Proteus;
using Garlevan.Project;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Util;

namespace Proteus.Data
{
    /// <summary>
    /// This time unit is basically the month time unit with custom cutoff dates
    /// </summary>
    public class MonthDayCutOffTimeUnit : MonthTimeUnit
    {

        /// <summary>
        /// If set to true then the param gWeekOfMonthIndex will be counted from end of month.
        /// </summary>
        private bool gIndexFromEndOfMonth = true;

        /// <summary>
        /// The cut off date is the nth last cutoff day in the month
        /// </summary>
        private int gWeekOfMonthIndex = 1;
        
        /// <summary>
        /// The end date of the cutoff month
        /// </summary>
        private DayOfWeek gEndDayOfWeek = DayOfWeek.Sunday;
        
        /// <summary>
        /// The start day of month. Currently used only for informational purposes.
        /// </summary>
        private DayOfWeek gStartDayOfWeek = DayOfWeek.Monday;

        /// <summary>
        /// If true, then this is a cutoff based on day and not week.
        /// </summary>
        private bool gDayOfMonth = false;

        /// <summary>
        /// A map from all days in the charts time window to the first day in that period.
        /// </summary>
        private Dictionary<DateTime, DateTime> gMapFirstDayOfPeriod = new Dictionary<DateTime, DateTime>();
        
        /// <summary>
        /// A map from all days in the charts time window to the last day in that period.
        /// </summary>
        private Dictionary<DateTime, DateTime> gMapLastDayOfPeriod = new Dictionary<DateTime, DateTime>();

        /// <summary>
        /// The cut off rule format.
        /// </summary>
        private String gCutoffRule = "";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pCaption"></param>
        /// <param name="pDateTimeFormat"></param>
        /// <param name="pCutoffRule"></param>
        /// <param name="pMinDateTime"></param>
        /// <param name="pMaxDateTime"></param>
        /// <param name="pCultureName"></param>
        /// <param name="pFirstDayOfWeek"></param>
        public MonthDayCutOffTimeUnit(String pCaption, String pDateTimeFormat, String pCutoffRule, DateTime pMinDateTime, DateTime pMaxDateTime, String pCultureName, DayOfWeek pFirstDayOfWeek)
            : base(pCaption, pDateTimeFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek)
        {
            DateTimeMeasureUnit = DateTimeMeasureUnit.Month;
            gCutoffRule = pCutoffRule;
        }

        /// <summary>
        /// Retrieve the legend label from date object itself rather than the date object index.
        /// Normally this method is just a base class method implementation. In this case we override it to depend on the actual date instance
        /// and not the index of the date.
        /// </summary>
        /// <param name="pDateTime"></param>
        /// <returns></returns>
        public override String GetUnitStr(DateTime pDateTime)
        {
            // The label is formatted from the period's last day, so all days in a period share one
            // label. A day outside the mapped range is formatted as itself.
            return GetLastDayInPeriod(pDateTime).ToString(DateTimeFormat, gCultureInfo.DateTimeFormat);
        }

        /// <summary>
        /// Extract the cut off information from the cutoff rule string like "monthe1mo"
        /// </summary>
        /// <param name="pCutoffRule"></param>
        /// <param name="pIndexFromEndOfMonth"></param>
        /// <param name="pWeekOfMonthIndex"></param>
        /// <param name="pStartDayOfWeek"></param>
        /// <param name="pEndDayOfWeek"></param>
        /// <returns></returns>
        public static bool DecodeFormat(String pCutoffRule, out bool pIndexFromEndOfMonth, out int pWeekOfMonthIndex, out DayOfWeek pStartDayOfWeek, out DayOfWeek pEndDayOfWeek, out bool pDayOfMonth)
        {
            bool lRet = false;
            // Outputs get defaults first, so a rule that fails to parse still leaves a usable
            // setting. The defaults count from the end with index 1, run Monday through Sunday and
            // use week mode.
            pIndexFromEndOfMonth = true;
            pWeekOfMonthIndex = 1;
            pStartDayOfWeek = DayOfWeek.Monday;
            pEndDayOfWeek = DayOfWeek.Sunday;
            pDayOfMonth = false;

            String lCopyCutoffRule = pCutoffRule.ToLower();
            // "monthe1su" is the shortest complete rule, so at least four characters remain after
            // "month": the e/s flag, one digit and two more. This keeps the character reads below
            // in range, including the check for a second digit.
            if (lCopyCutoffRule.Length >= "monthe1su".Length)
            {
                bool lStart = lCopyCutoffRule.StartsWith("month");
                if (lStart)
                {
                    lCopyCutoffRule = lCopyCutoffRule.Substring("month".Length);
                    if((lCopyCutoffRule[0] == 'e') || (lCopyCutoffRule[0] == 's'))
                    {
                        pIndexFromEndOfMonth = (lCopyCutoffRule[0] == 'e');
                        lCopyCutoffRule = lCopyCutoffRule.Substring(1);
                        bool lFoundDigit1 = Char.IsDigit(lCopyCutoffRule[0]);
                        if (lFoundDigit1)
                        {
                            int D2NumDigits = 1;
                            // Convert.ToInt16 on a char yields its character code, so subtracting
                            // '0' gives the digit's value. A second digit makes a two-digit index,
                            // e.g. "s15" gives 15.
                            int lWeekOfMonthIndex = System.Convert.ToInt16(lCopyCutoffRule[0]) - '0';
                            bool lFoundDigit2 = Char.IsDigit(lCopyCutoffRule[1]);
                            if (lFoundDigit2)
                            {
                                lWeekOfMonthIndex = 10 * lWeekOfMonthIndex + System.Convert.ToInt16(lCopyCutoffRule[1]) - '0';
                                D2NumDigits = 2;
                            }
                            // An index outside 1 to 31 leaves the defaults in place and returns
                            // false.
                            if ((lWeekOfMonthIndex >= 1) && (lWeekOfMonthIndex <= 31))
                            {
                                pWeekOfMonthIndex = lWeekOfMonthIndex;
                                
                                lCopyCutoffRule = lCopyCutoffRule.Substring(D2NumDigits);

                                lRet = true;
                                // After the digits, exactly one code must remain, surrounding
                                // spaces aside. A weekday code ends each period on that day and
                                // starts the next one on the day after. "na" switches to
                                // day-of-month mode and keeps the weekday defaults. Example:
                                // "monthe2fr" ends each period on the second-to-last Friday,
                                // running Saturday through Friday, and "months15na" cuts on the
                                // 15th.
                                switch (lCopyCutoffRule.Trim())
                                {
                                    case "su":
                                        // The end of sunday is on sunday
                                        pStartDayOfWeek = DayOfWeek.Monday;
                                        pEndDayOfWeek = DayOfWeek.Sunday;
                                        break;
                                    case "mo":
                                        pStartDayOfWeek = DayOfWeek.Tuesday;
                                        pEndDayOfWeek = DayOfWeek.Monday;
                                        break;
                                    case "tu":
                                        pStartDayOfWeek = DayOfWeek.Wednesday;
                                        pEndDayOfWeek = DayOfWeek.Tuesday;
                                        break;
                                    case "we":
                                        pStartDayOfWeek = DayOfWeek.Thursday;
                                        pEndDayOfWeek = DayOfWeek.Wednesday;
                                        break;
                                    case "th":
                                        pStartDayOfWeek = DayOfWeek.Friday;
                                        pEndDayOfWeek = DayOfWeek.Thursday;
                                        break;
                                    case "fr":
                                        pStartDayOfWeek = DayOfWeek.Saturday;
                                        pEndDayOfWeek = DayOfWeek.Friday;
                                        break;
                                    case "sa":
                                        pStartDayOfWeek = DayOfWeek.Sunday;
                                        pEndDayOfWeek = DayOfWeek.Saturday;
                                        break;
                                    case "na":
                                        pDayOfMonth = true;
                                        break;
                                    default:
                                        lRet = false;
                                        break;
                                }
                            }
                        }

                    }
                }
            }
            return lRet;
        }

        /// <summary>
        /// Given the following inputs: first day in month, last day in month, isEndOfMonth, weekOfMonthIndex, endDayOfWeek, and the calendar,
        /// this method will figure out the last day of the xth last or first week in the month. 
        /// </summary>
        /// <param name="pFirstDayOfMonth"></param>
        /// <param name="pLastDayInMonth"></param>
        /// <param name="pIndexFromEndOfMonth"></param>
        /// <param name="pWeekOfMonthIndex"></param>
        /// <param name="pEndDayOfWeek"></param>
        /// <param name="pCalendar"></param>
        /// <returns></returns>
        private static DateTime GetLastDayInMonthWeek(DateTime pFirstDayOfMonth, DateTime pLastDayInMonth, bool pIndexFromEndOfMonth, int pWeekOfMonthIndex, DayOfWeek pEndDayOfWeek, System.Globalization.Calendar pCalendar)
        {
            // When the nth matching weekday is not found in the scanned days, the month's last day
            // is returned.
            DateTime lRet = pLastDayInMonth;
            if (pIndexFromEndOfMonth)
            {
                DateTime lDay = pLastDayInMonth;
                int lWOMIndex = 1;
                for (bool lDone = false; (lDay > pFirstDayOfMonth) && !lDone; lDay = lDay.AddDays(-1))
                {
                    if (lDay.DayOfWeek == pEndDayOfWeek)
                    {
                        if (lWOMIndex == pWeekOfMonthIndex)
                        {
                            lRet = lDay;
                            lDone = true;
                        }
                        else lWOMIndex++;
                    }
                }
            }
            else
            {
                DateTime lDay = pFirstDayOfMonth;
                int lWOMIndex = 1;
                for (bool lDone = false; (lDay < pLastDayInMonth) && !lDone; lDay = lDay.AddDays(1))
                {
                    if (lDay.DayOfWeek == pEndDayOfWeek)
                    {
                        if (lWOMIndex == pWeekOfMonthIndex)
                        {
                            lRet = lDay;
                            lDone = true;
                        }
                        else lWOMIndex++;
                    }
                }
            }
            return lRet;
        }

        /// <summary>
        /// Given a date, this method will figure out the last day of the week in its month.
        /// </summary>
        /// <param name="pDate"></param>
        /// <param name="pIndexFromEndOfMonth"></param>
        /// <param name="pWeekOfMonthIndex"></param>
        /// <param name="pEndDayOfWeek"></param>
        /// <param name="pCalendar"></param>
        /// <returns></returns>
        public static DateTime GetLastDayInMonthWeek(DateTime pDate, bool pIndexFromEndOfMonth, int pWeekOfMonthIndex, DayOfWeek pEndDayOfWeek, System.Globalization.Calendar pCalendar)
        {
            int lMonth = pDate.Month;
            int lYear = pDate.Year;
            DateTime lFirstDayOfMonth = new DateTime(lYear, lMonth, 1);
            DateTime lLastDayInMonth = new DateTime(lYear, lMonth, pCalendar.GetDaysInMonth(lYear, lMonth));
            DateTime lRet = GetLastDayInMonthWeek(lFirstDayOfMonth, lLastDayInMonth, pIndexFromEndOfMonth, pWeekOfMonthIndex, pEndDayOfWeek, pCalendar);
            // The cutoff in pDate's own month may already be past, and then the next month's
            // cutoff is used, so the result is the first cutoff on or after pDate. Example: with
            // the last Sunday on the 26th, days up to the 26th return the 26th, and the 27th
            // onward return the following month's last Sunday.
            if (lRet < pDate)
            {
                lMonth++;
                if (lMonth > 12)
                {
                    lMonth = 1;
                    lYear++;
                }
                lFirstDayOfMonth = new DateTime(lYear, lMonth, 1);
                lLastDayInMonth = new DateTime(lYear, lMonth, pCalendar.GetDaysInMonth(lYear, lMonth));
                lRet = GetLastDayInMonthWeek(lFirstDayOfMonth, lLastDayInMonth, pIndexFromEndOfMonth, pWeekOfMonthIndex, pEndDayOfWeek, pCalendar);
            }
            return lRet;
        }

        /// <summary>
        /// This method caches all the dates in between our axis time interval that are in all the same month and week.
        /// Please recall that the cutoff selection rules are: "month <e or s><number of weeks from start/end of month><su, mo, tu, we, th, fr, sa>"
        /// As a cut off cannot be weaker than just one week as an atomic unit, all the dates in between that we calculate for from and to dates of the intervals should have the same ranges.
        /// </summary>
        /// <param name="pFrom"></param>
        /// <param name="pTo"></param>
        /// <param name="pMapFirstDayOfPeriod"></param>
        /// <param name="pMapLastDayOfPeriod"></param>
        /// <param name="pIndexFromEndOfMonth"></param>
        /// <param name="pWeekOfMonthIndex"></param>
        /// <param name="pStartDayOfWeek"></param>
        /// <param name="pEndDayOfWeek"></param>
        /// <param name="pCalendar"></param>
        public static void InitMapsWeek(DateTime pFrom, DateTime pTo, Dictionary<DateTime, DateTime> pMapFirstDayOfPeriod, Dictionary<DateTime, DateTime> pMapLastDayOfPeriod, bool pIndexFromEndOfMonth, int pWeekOfMonthIndex, DayOfWeek pStartDayOfWeek, DayOfWeek pEndDayOfWeek, System.Globalization.Calendar pCalendar)
        {
            // When pTo precedes pFrom the maps are left as they are, not cleared. Days are added
            // once each in ascending order, so Dictionary.Add never meets a duplicate.
            if (pTo >= pFrom)
            {
                pMapFirstDayOfPeriod.Clear();
                pMapLastDayOfPeriod.Clear();
                //iterator used in loop for from axis value to axis value.
                DateTime lAxisValDate = new DateTime(pFrom.Year, pFrom.Month, pFrom.Day);
                // Time of day is already dropped here, so every key in both maps is a midnight
                // date.
                DateTime lLastDayInPeriod = GetLastDayInMonthWeek(lAxisValDate, pIndexFromEndOfMonth, pWeekOfMonthIndex, pEndDayOfWeek, pCalendar);
                //Calculate the first day of the period. Just check back 45 days in the past. Can't be any more than that really as there are no
                //more than 35 days in between the first day and the last day of the period.
                //If the last day of the period is more than 35 days away then there was a problem with the above array so we just
                //use a less accurate date instead to make sure we have correct map.
                DateTime lFirstDayInPeriod = GetLastDayInMonthWeek(pFrom.AddDays(-45), pIndexFromEndOfMonth, pWeekOfMonthIndex, pEndDayOfWeek, pCalendar).AddDays(1);
                // Consecutive weekday cutoffs lie 28 or 35 days apart, so a span over 35 means the
                // 45-day look-back reached one cutoff too early.
                if ((lLastDayInPeriod - lFirstDayInPeriod).Days > 35)   lFirstDayInPeriod = GetLastDayInMonthWeek(pFrom.AddDays(-10), pIndexFromEndOfMonth, pWeekOfMonthIndex, pEndDayOfWeek, pCalendar).AddDays(1);

                DateTime lLastDayInPrevPeriod = lLastDayInPeriod;
                DateTime lFirstDayInPrevPeriod = lLastDayInPeriod;
                DateTime lLastDayInPrevPeriod2 = lLastDayInPeriod;
                for (; lAxisValDate <= pTo; lAxisValDate = lAxisValDate.AddDays(1))
                {
                    DateTime lCurrDayInPeriod = GetLastDayInMonthWeek(lAxisValDate, pIndexFromEndOfMonth, pWeekOfMonthIndex, pEndDayOfWeek, pCalendar);
                    // Days sharing pFrom's cutoff belong to the first period, whose start came
                    // from the look-back. A later day opens a new period when its cutoff passes
                    // the last one seen, and that period starts the day after the previous cutoff.
                    // Example: with cutoffs on the 26th and on the next month's 30th, days through
                    // the 26th map to the first period, and the 27th opens a period ending on the
                    // next month's 30th.
                    if (lCurrDayInPeriod == lLastDayInPeriod)
                    {
                        pMapFirstDayOfPeriod.Add(lAxisValDate, lFirstDayInPeriod);
                        pMapLastDayOfPeriod.Add(lAxisValDate, lLastDayInPeriod);
                    }
                    else
                    {
                        if (lCurrDayInPeriod > lLastDayInPrevPeriod2)
                        {
                            lFirstDayInPrevPeriod = lLastDayInPrevPeriod2.AddDays(1);
                            lLastDayInPrevPeriod2 = lCurrDayInPeriod;
                        }
                        pMapFirstDayOfPeriod.Add(lAxisValDate, lFirstDayInPrevPeriod);
                        pMapLastDayOfPeriod.Add(lAxisValDate, lLastDayInPrevPeriod2);
                    }
                }
            }
        }

        /// <summary>
        /// Given a date, this method will figure out the nth day before or after the end of month where n = pDayOfMonthIndex 
        /// </summary>
        /// <param name="pDate"></param>
        /// <param name="pIndexFromEndOfMonth"></param>
        /// <param name="pDayOfMonthIndex"></param>
        /// <param name="pCalendar"></param>
        /// <returns></returns>
        public static DateTime GetLastDayInMonthDay(DateTime pDate, bool pIndexFromEndOfMonth, int pDayOfMonthIndex, System.Globalization.Calendar pCalendar)
        {
            int lMonth = pDate.Month;
            int lYear = pDate.Year;
            DateTime lFirstDayOfMonth = new DateTime(lYear, lMonth, 1);
            DateTime lLastDayInMonth = new DateTime(lYear, lMonth, pCalendar.GetDaysInMonth(lYear, lMonth));
            DateTime lRet = GetLastDayInMonthDay(lFirstDayOfMonth, lLastDayInMonth, pIndexFromEndOfMonth, pDayOfMonthIndex);
            // A cutoff already past in pDate's month is replaced by next month's, as with the
            // weekday rule.
            if (lRet < pDate)
            {
                lMonth++;
                if (lMonth > 12)
                {
                    lMonth = 1;
                    lYear++;
                }
                lFirstDayOfMonth = new DateTime(lYear, lMonth, 1);
                lLastDayInMonth = new DateTime(lYear, lMonth, pCalendar.GetDaysInMonth(lYear, lMonth));
                lRet = GetLastDayInMonthDay(lFirstDayOfMonth, lLastDayInMonth, pIndexFromEndOfMonth, pDayOfMonthIndex);
            }
            return lRet;
        }

        /// <summary>
        /// Computes the cutoff day counted from the start or the end of the given month.
        /// </summary>
        /// <param name="pFirstDayOfMonth"></param>
        /// <param name="pLastDayInMonth"></param>
        /// <param name="pIndexFromEndOfMonth"></param>
        /// <param name="pDayOfMonthIndex"></param>
        /// <returns></returns>
        private static DateTime GetLastDayInMonthDay(DateTime pFirstDayOfMonth, DateTime pLastDayInMonth, bool pIndexFromEndOfMonth, int pDayOfMonthIndex)
        {
            DateTime lRet = pLastDayInMonth;
            if (pIndexFromEndOfMonth)
            {
                // Counted from the end, index n gives the month's last day minus n, so "e1" in a
                // 30-day month cuts on the 29th. Counted from the start, n gives day n. An index
                // past the month's length moves into the previous or the next month.
                lRet = pLastDayInMonth.AddDays(-1 * pDayOfMonthIndex);
            }
            else
            {
                lRet = pFirstDayOfMonth.AddDays(pDayOfMonthIndex - 1);
            }
            return lRet;
        }

        /// <summary>
        /// This method caches all the dates in between our axis time interval that are in all the same month and day.
        /// </summary>
        /// <param name="pFrom"></param>
        /// <param name="pTo"></param>
        /// <param name="pMapFirstDayOfPeriod"></param>
        /// <param name="pMapLastDayOfPeriod"></param>
        /// <param name="pIndexFromEndOfMonth"></param>
        /// <param name="pDayOfMonthIndex"></param>
        /// <param name="pCalendar"></param>
        public static void InitMapsDay(DateTime pFrom, DateTime pTo, Dictionary<DateTime, DateTime> pMapFirstDayOfPeriod, Dictionary<DateTime, DateTime> pMapLastDayOfPeriod, bool pIndexFromEndOfMonth, int pDayOfMonthIndex, System.Globalization.Calendar pCalendar)
        {
            if (pTo >= pFrom)
            {
                pMapFirstDayOfPeriod.Clear();
                pMapLastDayOfPeriod.Clear();
                //iterator used in loop for from axis value to axis value.
                DateTime lAxisValDate = new DateTime(pFrom.Year, pFrom.Month, pFrom.Day);
                DateTime lLastDayInPeriod = GetLastDayInMonthDay(lAxisValDate, pIndexFromEndOfMonth, pDayOfMonthIndex, pCalendar);
                //Calculate the first day of the period. Just check back 45 days in the past.
                //If the last day of the period is more than 31 days away then we just
                //use a less accurate date instead to make sure we have correct map.
                DateTime lFirstDayInPeriod = GetLastDayInMonthDay(pFrom.AddDays(-45), pIndexFromEndOfMonth, pDayOfMonthIndex, pCalendar).AddDays(1);
                // Day cutoffs in consecutive months lie 28 to 31 days apart, so a span over 31
                // means the look-back reached one cutoff too early.
                if ((lLastDayInPeriod - lFirstDayInPeriod).Days > 31)   lFirstDayInPeriod = GetLastDayInMonthDay(pFrom.AddDays(-14), pIndexFromEndOfMonth, pDayOfMonthIndex, pCalendar).AddDays(1);

                DateTime lLastDayInPrevPeriod = lLastDayInPeriod;
                DateTime lFirstDayInPrevPeriod = lLastDayInPeriod;
                DateTime lLastDayInPrevPeriod2 = lLastDayInPeriod;
                for (; lAxisValDate <= pTo; lAxisValDate = lAxisValDate.AddDays(1))
                {
                    DateTime lCurrDayInPeriod = GetLastDayInMonthDay(lAxisValDate, pIndexFromEndOfMonth, pDayOfMonthIndex, pCalendar);
                    if (lCurrDayInPeriod == lLastDayInPeriod)
                    {
                        pMapFirstDayOfPeriod.Add(lAxisValDate, lFirstDayInPeriod);
                        pMapLastDayOfPeriod.Add(lAxisValDate, lLastDayInPeriod);
                    }
                    else
                    {
                        if (lCurrDayInPeriod > lLastDayInPrevPeriod2)
                        {
                            lFirstDayInPrevPeriod = lLastDayInPrevPeriod2.AddDays(1);
                            lLastDayInPrevPeriod2 = lCurrDayInPeriod;
                        }
                        pMapFirstDayOfPeriod.Add(lAxisValDate, lFirstDayInPrevPeriod);
                        pMapLastDayOfPeriod.Add(lAxisValDate, lLastDayInPrevPeriod2);
                    }
                }
            }
        }

        /// <summary>
        /// Initialization. Note that parameter AutoDetect is ignored because manual cutoff is used.
        /// </summary>
        /// <param name="pAutoDetectDateTimeMeasurementUnit"></param>
        /// <returns></returns>
        public override bool Init(bool pAutoDetectDateTimeMeasurementUnit)
        {
            bool lRet = false;
            if (MaxDateTime > MinDateTime)
            {
                //decode the cutoff rule and build the maps from each day to its period.
                DecodeFormat(gCutoffRule, out gIndexFromEndOfMonth, out gWeekOfMonthIndex, out gStartDayOfWeek, out gEndDayOfWeek, out gDayOfMonth);
                // In day mode gWeekOfMonthIndex carries the day count parsed from the rule. A rule
                // that does not parse runs with the defaults DecodeFormat assigns, i.e. the last
                // Sunday of each month.
                if (gDayOfMonth) InitMapsDay(MinDateTime, MaxDateTime, gMapFirstDayOfPeriod, gMapLastDayOfPeriod, gIndexFromEndOfMonth, gWeekOfMonthIndex, gCalendar);
                else InitMapsWeek(MinDateTime, MaxDateTime, gMapFirstDayOfPeriod, gMapLastDayOfPeriod, gIndexFromEndOfMonth, gWeekOfMonthIndex, gStartDayOfWeek, gEndDayOfWeek, gCalendar);

                //First verify that we have logically at least two events and the interval is correct.
                if (GetLastDayInPeriod(MaxDateTime) == GetLastDayInPeriod(MinDateTime))
                {
                    // When both ends fall in one period, a single record spans MinDateTime to
                    // MaxDateTime.
                    gData.Add(new TimeData(MinDateTime, MaxDateTime, GetUnitStr(MaxDateTime), true));
                }
                else
                {
                    DateTime lCurrDate = MinDateTime;
                    int lYear = MinDateTime.Year;
                    int lMonth = MinDateTime.Month;
                    int lMaxYear = MaxDateTime.Year;
                    //Day of month used to pick a date inside each period. The date is formatted through the period's last day,
                    //so the exact day only needs to fall in the right period.
                    int lDayOfMonth = 10;
                    // The chosen day only has to land in the intended period. Week mode from the
                    // end: the nth last weekday is never before day 29 - 7n, so 25 - 7n lies 4
                    // days earlier and maps to the period ending that month; n=1 gives the 18th
                    // against a cutoff no earlier than the 22nd. From the start: the nth weekday
                    // is never after day 7n, so 3 + 7n lies after it and maps to the period ending
                    // the next month; n=1 gives the 10th. An index of 4 or more uses day 1, which
                    // never passes the cutoff. Day mode from the end uses 28 minus n, at least 1,
                    // so n=5 gives the 23rd; from the start it uses n, at most 28.
                    if (gDayOfMonth)
                    {
                        if (gIndexFromEndOfMonth) 
                        {
                            lDayOfMonth = System.Math.Max(28 - gWeekOfMonthIndex, 1);
                        }
                        else lDayOfMonth = System.Math.Min(gWeekOfMonthIndex, 28);
                    }
                    else
                    {
                        if (gIndexFromEndOfMonth) lDayOfMonth = System.Math.Max(25 - gWeekOfMonthIndex * 7, 1);
                        else lDayOfMonth = (gWeekOfMonthIndex >= 4) ? 1 : 3 + gWeekOfMonthIndex * 7;
                    }
                    
                    //register the first months string
                    String lStr = GetUnitStr(lCurrDate);
                    
                    //register the date from axis minimum value which by default is 1st day in period of the first axis value, to the first end of month date that is entirely in between axis range.
                    TimeData lNewTimeData = new TimeData(GetFirstDayInPeriod(lCurrDate), GetLastDayInPeriod(lCurrDate), lStr, true);
                    gData.Add(lNewTimeData);

                    //move on to the next month; if that date still falls before the end of the first period then skip one more month
                    lMonth++;
                    if (lMonth > 12) { lYear++; lMonth = 1; }
                    lCurrDate = new DateTime(lYear, lMonth, lDayOfMonth);
                    if (lCurrDate < lNewTimeData.Date)
                    {
                        // lCurrDate is rebuilt from the bumped month at the top of the loop, while
                        // the first loop test still sees the unskipped date.
                        lMonth++;
                        if (lMonth > 12) { lYear++; lMonth = 1; }
                    }

                    //loop through all the months up to the axis maximum value.
                    while ((lCurrDate <= MaxDateTime) && (GetLastDayInPeriod(lCurrDate) < MaxDateTime))
                    {
                        // Each pass rebuilds the date for the current month. A date past
                        // MaxDateTime adds nothing, and the loop condition then ends the loop.
                        lCurrDate = new DateTime(lYear, lMonth, lDayOfMonth);
                        if (lCurrDate <= MaxDateTime)
                        {
                            lStr = GetUnitStr(lCurrDate);
                            gData.Add(new TimeData(GetFirstDayInPeriod(lCurrDate), GetLastDayInPeriod(lCurrDate), lCurrDate, lStr, true));

                            lMonth++;
                            if (lMonth > 12)
                            {
                                lYear++;
                                lMonth = 1;
                            }
                        }
                    }

                    //finish by registering string for last unit
                    if (gData.Count > 0)
                    {
                        // The period holding MaxDateTime can start after the last period added,
                        // when the day chosen in its month lies past MaxDateTime; it is added too.
                        if (gData[gData.Count - 1].Date < MaxDateTime)
                        {
                            lCurrDate = MaxDateTime;
                            gData.Add(new TimeData(GetFirstDayInPeriod(lCurrDate), GetLastDayInPeriod(lCurrDate), GetUnitStr(lCurrDate), true));
                        }
                        // If the last date or its period runs past MaxDateTime, the last record's
                        // Date becomes MaxDateTime; otherwise that record is removed.
                        if ((lCurrDate > MaxDateTime) || (GetLastDayInPeriod(lCurrDate) > MaxDateTime))
                            gData[gData.Count - 1].Date = MaxDateTime;
                        else
                            gData.RemoveAt(gData.Count - 1);
                    }
                }
                lRet = true;
            }
            return lRet;
        }

        public override DateTime GetFirstDayInPeriod(DateTime pDate)
        {
            // Time of day is dropped so the key matches the map's midnight keys. A day outside the
            // maps returns pDate unchanged, time included.
            DateTime lToDate1 = new DateTime(pDate.Year, pDate.Month, pDate.Day);
            if (gMapFirstDayOfPeriod.ContainsKey(lToDate1))
            {
                return gMapFirstDayOfPeriod[lToDate1];
            }
            else return pDate;
        }

        public override DateTime GetLastDayInPeriod(DateTime pDate)
        {
            DateTime lToDate1 = new DateTime(pDate.Year, pDate.Month, pDate.Day);
            if (gMapLastDayOfPeriod.ContainsKey(lToDate1)) return gMapLastDayOfPeriod[lToDate1];
            else return pDate;
        }

        /// <summary>
        /// This time unit always uses cutoff periods.
        /// </summary>
        /// <returns></returns>
        public override bool GetIsCutOff()
        {
            return true;
        }

    }

    /// <summary>
    /// Time spans are on a month-by-month basis.
    /// </summary>
    public class MonthTimeUnit : BaseTimeUnit
    {
        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="pCaption"></param>
        /// <param name="pDateTimeFormat"></param>
        /// <param name="pMinDateTime"></param>
        /// <param name="pMaxDateTime"></param>
        public MonthTimeUnit(String pCaption, String pDateTimeFormat, DateTime pMinDateTime, DateTime pMaxDateTime, String pCultureName, DayOfWeek pFirstDayOfWeek)
            : base(pCaption, pDateTimeFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek)
        {
        }

        /// <summary>
        /// Method that needs to populate the gData structure. Should populate strings for "Fromdate-ToDate" based on interval
        /// Parameter: pAutoDetectDateTimeMeasurementUnit Auto detect whether the unit time is in days, weeks, months, years.
        /// </summary>
        /// <returns></returns>
        public override bool Init(bool pAutoDetectDateTimeMeasurementUnit)
        {
            bool lRet = false;
            if (MaxDateTime > MinDateTime)
            {
                //First verify that we have logically at least two events and the interval is correct.
                if (MaxDateTime.Year == MinDateTime.Year && MaxDateTime.Month == MinDateTime.Month)
                {
                    // Same month at both ends gives a single record from MinDateTime to
                    // MaxDateTime.
                    gData.Add(new TimeData(MinDateTime, MaxDateTime, GetUnitStr(MaxDateTime), true));
                }
                else
                {
                    DateTime lCurrDate = MinDateTime;
                    int lYear = MinDateTime.Year;
                    int lMonth = MinDateTime.Month;
                    int lMaxYear = MaxDateTime.Year;
                    // The first record runs from MinDateTime, time of day kept, to the last day of
                    // its month.
                    int lDayOfMonth = System.DateTime.DaysInMonth(lYear, lMonth);
                    DateTime lEndMonth = new DateTime(lYear, lMonth, lDayOfMonth);

                    //DateEvents are registered on a new month by month basis
                    //register the from axis / first month string
                    String lStr = GetUnitStr(lEndMonth);
                    //register the date from axis minimum value which by default is 1st day in period of the first axis value
                    gData.Add(new TimeData(MinDateTime, lEndMonth, lStr, true));

                    lMonth++;
                    if (lMonth > 12) { lYear++; lMonth = 1; }
                    DateTime lFromMonth = MinDateTime;

                    //loop through all the months until the axis maximum value is reached.
                    while (lEndMonth < MaxDateTime)
                    {
                        // Every later record covers a whole month, first to last day. The loop
                        // stops at the first month whose last day is not before MaxDateTime.
                        lFromMonth = new DateTime(lYear, lMonth, 1);
                        lDayOfMonth = System.DateTime.DaysInMonth(lYear, lMonth);
                        lEndMonth = new DateTime(lYear, lMonth, lDayOfMonth);
                        lStr = GetUnitStr(lEndMonth);
                        gData.Add(new TimeData(lFromMonth, lEndMonth, lStr, true));

                        lMonth++;
                        if (lMonth > 12)
                        {
                            lYear++;
                            lMonth = 1;
                        }
                    }

                    if (gData.Count > 0)
                    {
                        // The last month ends at MaxDateTime when its last day is later. When
                        // MaxDateTime is exactly midnight of that last day, the record is removed
                        // instead.
                        if (lEndMonth > MaxDateTime)
                            gData[gData.Count - 1].Date = MaxDateTime;
                        else
                            gData.RemoveAt(gData.Count - 1);
                    }
                }
                lRet = true;
            }
            return lRet;
        }

        /// <summary>
        /// getfirstdayinperiod()
        /// </summary>
        /// <param name="pDate"></param>
        /// <returns></returns>
        public override DateTime GetFirstDayInPeriod(DateTime pDate)
        {
            // Steps back to day 1 and drops the time, e.g. the 17th at noon gives the 1st at
            // midnight.
            DateTime lRet = pDate.AddDays(-1 * (gCalendar.GetDayOfMonth(pDate) - 1));
            return new DateTime(lRet.Year, lRet.Month, lRet.Day);
        }

        /// <summary>
        /// getlastdayinperiod()
        /// </summary>
        /// <param name="pDate"></param>
        /// <returns></returns>
        public override DateTime GetLastDayInPeriod(DateTime pDate)
        {
            return new DateTime(pDate.Year, pDate.Month, gCalendar.GetDaysInMonth(pDate.Year, pDate.Month));
        }

    }


    /// <summary>
    /// Time spans are on a quarter-by-quarter basis.
    /// </summary>
    public class QuarterTimeUnit : BaseTimeUnit
    {
        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="pCaption"></param>
        /// <param name="pDateTimeFormat"></param>
        /// <param name="pMinDateTime"></param>
        /// <param name="pMaxDateTime"></param>
        public QuarterTimeUnit(String pCaption, String pDateTimeFormat, DateTime pMinDateTime, DateTime pMaxDateTime, String pCultureName, DayOfWeek pFirstDayOfWeek)
            : base(pCaption, pDateTimeFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek)
        {
            DateTimeMeasureUnit = DateTimeMeasureUnit.Quarter;
        }

        /// <summary>
        /// Method that needs to populate the gData structure. Should populate strings for "Fromdate-ToDate" based on interval
        /// Parameter: pAutoDetectDateTimeMeasurementUnit Auto detect whether the unit time is in days, weeks, months, years.
        /// </summary>
        /// <returns></returns>
        public override bool Init(bool pAutoDetectDateTimeMeasurementUnit)
        {
            bool lRet = false;
            if (this.MaxDateTime > this.MinDateTime)
            {
                //First verify that we have logically at least two events and the interval is correct.
                if (MaxDateTime.Year == MinDateTime.Year && GetQuarter(MaxDateTime) == GetQuarter(MinDateTime))
                {
                    // Same quarter of the same year at both ends gives a single record.
                    gData.Add(new TimeData(MinDateTime, MaxDateTime, GetUnitStr(MaxDateTime), true));
                }
                else
                {
                    //DateEvents are registered on a new quarter by quarter basis
                    DateTime lCurrDate = MinDateTime;
                    int lYear = MinDateTime.Year;
                    int lCurrQuarter = GetQuarter(MinDateTime);
                    int lMaxYear = MaxDateTime.Year;
                    //register the from axis / first quarter string
                    String lStr = GetUnitStr(lCurrDate);
                    //register the date from axis minimum value which by default is 1st day in period of the first axis value
                    gData.Add(new TimeData(MinDateTime, GetLastDayInPeriod(lCurrDate), lStr, true));

                    //loop through all the quarters for the x axis until the end quarter is reached
                    lCurrDate = GetFirstDayInPeriod(lCurrDate).AddMonths(3);
                    // Stepping from the first day of MinDateTime's quarter by three months lands
                    // on the first day of each later quarter.
                    lStr = GetUnitStr(lCurrDate);
                    while (lCurrDate <= MaxDateTime)
                    {
                        gData.Add(new TimeData(GetFirstDayInPeriod(lCurrDate), GetLastDayInPeriod(lCurrDate), lStr, true));
                        lCurrDate = lCurrDate.AddMonths(3);
                        lStr = GetUnitStr(lCurrDate);
                    }
                    if (gData.Count > 0)
                    {
                        // The loop adds the quarter that holds MaxDateTime, even one starting on
                        // it, and that last record ends at MaxDateTime.
                        gData[gData.Count - 1].Date = MaxDateTime;
                    }
                }
                lRet = true;
            }
            return lRet;
        }

        /// <summary>
        /// Overriden method to compute quarter strings instead of just calling the calendar object.
        /// </summary>
        /// <param name="pDateTime"></param>
        /// <returns></returns>
        public override String GetUnitStr(DateTime pDateTime)
        {
            // An empty format is replaced by "Qq-yy" and stored in DateTimeFormat, so later calls
            // reuse it.
            if (String.IsNullOrEmpty(DateTimeFormat)) DateTimeFormat = "Qq-yy";
            String lStr = pDateTime.Format(DateTimeFormat, gCultureName, gStartOfWeek);
            return lStr;
        }

        /// <summary>
        /// Compute the quarter of a given date time.
        /// </summary>
        /// <param name="pDate"></param>
        /// <returns></returns>
        private int GetQuarter(DateTime pDate)
        {
            int lRet = 1;
            int lYear = gCalendar.GetYear(pDate);
            int lMonth = gCalendar.GetMonth(pDate);
            if (lMonth >= 1 && lMonth <= 3)
                lRet = 1;
            else if (lMonth >= 4 && lMonth <= 6)
                lRet = 2;
            else if (lMonth >= 7 && lMonth <= 9)
                lRet = 3;
            else lRet = 4;
            return lRet;
        }

        /// <summary>
        /// getfirstdayinperiod()
        /// </summary>
        /// <param name="pDate"></param>
        /// <returns></returns>
        public override DateTime GetFirstDayInPeriod(DateTime pDate)
        {
            DateTime lRet = pDate;
            int lYear = gCalendar.GetYear(pDate);
            switch (GetQuarter(pDate))
            {
                case 1:
                    lRet = new DateTime(lYear, 1, 1);
                    break;
                case 2:
                    lRet = new DateTime(lYear, 4, 1);
                    break;
                case 3:
                    lRet = new DateTime(lYear, 7, 1);
                    break;
                case 4:
                    lRet = new DateTime(lYear, 10, 1);
                    break;
                default:
                    lRet = new DateTime(lYear, 1, 1);
                    break;
            }
            return lRet;
        }

        /// <summary>
        /// last day in period
        /// </summary>
        /// <param name="pDate"></param>
        /// <returns></returns>
        public override DateTime GetLastDayInPeriod(DateTime pDate)
        {
            int lQuarter = GetQuarter(pDate);
            int lEndMonth = 3;
            switch (lQuarter)
            {
                case 1:
                    lEndMonth = 3;
                    break;
                case 2:
                    lEndMonth = 6;
                    break;
                case 3:
                    lEndMonth = 9;
                    break;
                case 4:
                    lEndMonth = 12;
                    break;
            }
            // Uses the quarter's last month, e.g. a date in May gives the last day of June.
            return new DateTime(pDate.Year, lEndMonth, gCalendar.GetDaysInMonth(pDate.Year, lEndMonth));
        }

    }

    /// <summary>
    /// This represents a year.
    /// </summary>
    public class YearTimeUnit : BaseTimeUnit
    {
        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="pCaption"></param>
        /// <param name="pDateTimeFormat"></param>
        /// <param name="pMinDateTime"></param>
        /// <param name="pMaxDateTime"></param>
        public YearTimeUnit(String pCaption, String pDateTimeFormat, DateTime pMinDateTime, DateTime pMaxDateTime, String pCultureName, DayOfWeek pFirstDayOfWeek)
            : base(pCaption, pDateTimeFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek)
        {

        }

        /// <summary>
        /// Method that needs to populate the gData structure. Should populate strings for dates based on interval. If date range is in the same years, then
        /// just a year is populated. Otherwise it goes through all the years in the range and populates year start and year end and year string.
        /// </summary>
        /// <returns></returns>
        public override bool Init(bool pAutoDetectDateTimeMeasurementUnit)
        {
            bool lRet = false;
            if (this.MaxDateTime > this.MinDateTime)
            {
                //First verify that we have logically at least two dates and the time range is correct.
                if (MaxDateTime.Year == MinDateTime.Year)
                {
                    // Same year at both ends gives a single record.
                    gData.Add(new TimeData(MinDateTime, MaxDateTime, GetUnitStr(MaxDateTime), true));
                }
                else
                {
                    //Dates are registered on a year by year basis.
                    DateTime lCurrDate = MinDateTime;
                    int lYear = MinDateTime.Year;
                    int lMaxYear = MaxDateTime.Year;
                    DateTime lEndOfYear = new DateTime(lYear, 12, 31);
                    DateTime lStartOfYear = MinDateTime;
                    //register the from axis / first year date string
                    String lStr = "";
                    //register the other years between from axis value and final axid value
                    if (lMaxYear > lYear)
                    {
                        // The first record runs from MinDateTime to 31 December, full years
                        // follow, and the last record runs from 1 January of MaxDateTime's year to
                        // MaxDateTime. No trailing record is trimmed or dropped here. Example: Min
                        // in year Y and Max in Y+2 give three records.
                        lStr = GetUnitStr(lEndOfYear);
                        gData.Add(new TimeData(MinDateTime, lEndOfYear, lStr, true));
                        lYear++;
                        while (lYear < lMaxYear)
                        {
                            lStartOfYear = new DateTime(lYear, 1, 1);
                            lEndOfYear = new DateTime(lYear, 12, 31);
                            lStr = GetUnitStr(lEndOfYear);
                            gData.Add(new TimeData(lStartOfYear, lEndOfYear, lStr, true));
                            lYear++;
                        }
                    }
                    //register the date from axis maximum which by default is the last day in period of the last axis value.
                    lStr = GetUnitStr(MaxDateTime);
                    lStartOfYear = new DateTime(lYear, 1, 1);
                    gData.Add(new TimeData(lStartOfYear, MaxDateTime, lStr, true));
                }
                lRet = true;
            }
            return lRet;
        }

        /// <summary>
        /// getfirstdayinperiod()
        /// </summary>
        /// <param name="pDate"></param>
        /// <returns></returns>
        public override DateTime GetFirstDayInPeriod(DateTime pDate)
        {
            int lYear = gCalendar.GetYear(pDate);
            return new DateTime(lYear, 1, 1);
        }

        /// <summary>
        /// getlastdayinperiod()
        /// </summary>
        /// <param name="pDate"></param>
        /// <returns></returns>
        public override DateTime GetLastDayInPeriod(DateTime pDate)
        {
            int lYear = gCalendar.GetYear(pDate);
            return new DateTime(lYear, 12, 31);
        }

    }


    /// <summary>
    /// Cutoff time unit.
    /// </summary>
    public class CutOffTimeUnit : BaseTimeUnit
    {
        /// <summary>
        /// A map from all days in the charts time window to the first day in that period.
        /// </summary>
        private Dictionary<DateTime, DateTime> gMapFirstDayOfPeriod = new Dictionary<DateTime, DateTime>();

        /// <summary>
        /// A map from all days in the charts time window to the last day in that period.
        /// </summary>
        private Dictionary<DateTime, DateTime> gMapLastDayOfPeriod = new Dictionary<DateTime, DateTime>();


        private Dictionary<DateTime, String> gMapDayToUnitString = new Dictionary<DateTime, String>();

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="pCaption"></param>
        /// <param name="pMinDateTime"></param>
        /// <param name="pMaxDateTime"></param>
        /// <param name="pCultureName"></param>
        /// <param name="pFirstDayOfWeek"></param>
        public CutOffTimeUnit(String pCaption, DateTime pMinDateTime, DateTime pMaxDateTime, String pCultureName, DayOfWeek pFirstDayOfWeek)
            : base(pCaption, pCaption, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek)
        {
            DateTimeMeasureUnit = DateTimeMeasureUnit.Month;
        }

        /// <summary>
        /// Retrieve the legend label from date object itself rather than the date object index.
        /// Normally this method is just a base class method implementation. In this case we override it to depend on the actual date instance
        /// and not the index of the date.
        /// </summary>
        /// <param name="pDateTime"></param>
        /// <returns></returns>
        public override String GetUnitStr(DateTime pDateTime)
        {
            // The key is pDateTime as given, with no time of day dropped, so only midnight values
            // can match keys built from day starts. Any other value, and any day outside every
            // period, gives "N/A".
            if (gMapDayToUnitString.ContainsKey(pDateTime))
                return gMapDayToUnitString[pDateTime];
            else return "N/A";
        }

        /// <summary>
        /// Fill the day maps from the gData structure.
        /// </summary>
        /// <returns></returns>
        public override bool Init(bool pAutoDetectDateTimeMeasurementUnit)
        {
            bool lRet = false;
            // The maps are rebuilt from gData on every call.
            gMapFirstDayOfPeriod.Clear();
            gMapLastDayOfPeriod.Clear();
            gMapDayToUnitString.Clear();
            int lCount = 0;
            foreach (TimeData lTD in gData)
            {
                // Every day from StartDate through Date is added once. Dictionary.Add throws on a
                // repeated day, so periods in gData must not overlap. A record whose Date is
                // before its StartDate adds nothing. gData must already be filled, as
                // CreateTimeUnitCutOff does, before Init runs.
                for (DateTime lDate = lTD.StartDate; lDate <= lTD.Date; lDate = lDate.AddDays(1))
                {
                    gMapFirstDayOfPeriod.Add(lDate, lTD.StartDate);
                    gMapLastDayOfPeriod.Add(lDate, lTD.Date);
                    gMapDayToUnitString.Add(lDate, lTD.Value);
                }
                lCount++;
            }
            lRet = true;
            return lRet;
        }

        public override DateTime GetFirstDayInPeriod(DateTime pDate)
        {
            DateTime lToDate1 = new DateTime(pDate.Year, pDate.Month, pDate.Day);
            // Same time-of-day handling as the other cutoff unit: a day outside every period
            // returns pDate unchanged.
            if (gMapFirstDayOfPeriod.ContainsKey(lToDate1))
            {
                return gMapFirstDayOfPeriod[lToDate1];
            }
            else return pDate;
        }

        public override DateTime GetLastDayInPeriod(DateTime pDate)
        {
            DateTime lToDate1 = new DateTime(pDate.Year, pDate.Month, pDate.Day);
            if (gMapLastDayOfPeriod.ContainsKey(lToDate1)) return gMapLastDayOfPeriod[lToDate1];
            else return pDate;
        }


        /// <summary>
        /// This method creates a cutoff time unit from the periods of a time unit info group.
        /// </summary>
        /// <param name="pMinDateTime"></param>
        /// <param name="pMaxDateTime"></param>
        /// <param name="pTimeUnitInfoGroup"></param>
        public static CutOffTimeUnit CreateTimeUnitCutOff(DateTime pMinDateTime, DateTime pMaxDateTime, TimeUnits.TimeUnitInfoGroup pTimeUnitInfoGroup)
        {
            // The caption doubles as the date format. The culture name is empty, and Monday is
            // passed as the first day of the week.
            CutOffTimeUnit lRet = new CutOffTimeUnit(pTimeUnitInfoGroup.TimeUnitText, pMinDateTime, pMaxDateTime, "", DayOfWeek.Monday);

            TimeData lTDPrev = null;
            //each period ends the day before the next period starts.
            int lPeriodDays = -1;
            foreach (TimeUnits.TimeUnitInfo lTui in pTimeUnitInfoGroup.TimeUnitInfoList)
            {
                DateTime lPeriodStartDate = new DateTime(lTui.PeriodStartDate.Year, lTui.PeriodStartDate.Month, lTui.PeriodStartDate.Day);
                String lLegend = lTui.LegendText;
                // The text after the prefix is trimmed and used as a date format for the period
                // start. Replace removes every occurrence of the prefix, not only the leading one.
                if (lLegend.StartsWith("ProteusFormat:"))
                {
                    String lProteusFormat = lLegend.Replace("ProteusFormat:", "").Trim();
                    lLegend = GeneralUtil.GetFormattedDateTime(lPeriodStartDate, lProteusFormat);
                }
                // Date starts equal to the item's start and is always overwritten below: by the
                // next item's start minus one day, or, for the last item, from the trailing gap.
                TimeData currtd = new TimeData(lPeriodStartDate, lTui.PeriodStartDate, lLegend, true);
                lRet.gData.Add(currtd);
                if (lTDPrev != null)
                {
                    lPeriodDays = (currtd.StartDate - lTDPrev.StartDate).Days;
                    // The previous period ends the day before this one starts and keeps its own
                    // item's legend. Example: starts 10 days apart give a period covering its
                    // start day and the 9 days after it.
                    lTDPrev.Date = currtd.StartDate - new TimeSpan(1, 0, 0, 0);
                    lTDPrev.AxisDate = lTDPrev.Date;
                }
                lTDPrev = currtd;
            }
            if (lTDPrev != null)
            {
                // The last period has no successor, so it reuses the previous gap. With starts 10
                // days apart it runs from its start to start + 10, one day longer than the others,
                // and its axis date sits 5 days in. With a single item the gap stays -1, so the
                // end lands the day before the start, the axis date stays on the start (-1/2 is
                // 0), and Init maps no days for it.
                lTDPrev.Date = lTDPrev.StartDate + new TimeSpan(lPeriodDays, 0, 0, 0);
                lTDPrev.AxisDate = lTDPrev.StartDate + new TimeSpan(lPeriodDays/2, 0, 0, 0);
            }

            String lUnitType = pTimeUnitInfoGroup.TimeUnitEnum.ToLower();
            // Compared lower-cased. A value that matches none of these keeps the Month unit set in
            // the constructor.
            if (lUnitType == "day")
                lRet.DateTimeMeasureUnit = DateTimeMeasureUnit.Day;
            else if (lUnitType == "week")
                lRet.DateTimeMeasureUnit = DateTimeMeasureUnit.Week;
            else if (lUnitType == "wonth")
                lRet.DateTimeMeasureUnit = DateTimeMeasureUnit.Month;
            else if (lUnitType == "quarter")
                lRet.DateTimeMeasureUnit = DateTimeMeasureUnit.Quarter;
            else if (lUnitType == "year")
                lRet.DateTimeMeasureUnit = DateTimeMeasureUnit.Year;
            return lRet;
        }
    }


}
