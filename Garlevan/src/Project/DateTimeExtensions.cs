/*
 * Extends DateTime formatting with ISO week, year-and-week, quarter and one-letter day and month
 * tokens. Format replaces each custom token in the pattern with its computed value, prefixed by a
 * backslash. It then passes the rest to DateTime.ToString with the chosen culture, so the standard
 * custom specifiers still work. Week tokens go through GetIsoWeek, which corrects the culture
 * calendar's week number at year ends, and ISOWeek carries the resulting week and year.
 */
using System;
using System.Linq;

namespace Garlevan.Project
{
    /// <summary>
    /// DateTime extensions
    /// </summary>
    public static class DateTimeExtensions
    {
        //returns ISO 8601 week number of the year for a specific DateTime
        public static ISOWeek GetIsoWeek(DateTime pDate, System.Globalization.CultureInfo pCultureInfo, DayOfWeek pFirstDayOfWeek)
        {
            // The week comes from the culture's calendar; with FirstFourDayWeek and Monday first
            // it matches ISO except around year ends, which the checks below correct.
            System.Globalization.Calendar c = pCultureInfo.Calendar;
            int weekNumber = c.GetWeekOfYear(pDate, System.Globalization.CalendarWeekRule.FirstFourDayWeek, pFirstDayOfWeek);
            // The calendar rule can give 53 for late-December days that ISO puts in week 1 of the
            // next year. An ISO year has a week 53 only when 1 January or 31 December is a
            // Thursday, so otherwise the date moves to week 1 of the following year.
            if (weekNumber == 53)
            {
                if (pDate.Month == 12)
                {
                    if ((new DateTime(pDate.Year, 1, 1).DayOfWeek != DayOfWeek.Thursday) && (new DateTime(pDate.Year, 12, 31).DayOfWeek != DayOfWeek.Thursday))
                        return (new ISOWeek() {Week=1, Year=pDate.Year + 1});
                }
            } else if (System.Globalization.DateTimeFormatInfo.CurrentInfo.CalendarWeekRule == System.Globalization.CalendarWeekRule.FirstDay)
            {
                if (weekNumber == 53)
                {
                    if (pDate.Month == 12)
                    {
                        if ((new DateTime(pDate.Year, 1, 1).DayOfWeek != DayOfWeek.Thursday) && (new DateTime(pDate.Year, 12, 31).DayOfWeek != DayOfWeek.Thursday))
                            return (new ISOWeek() { Week = 1, Year = pDate.Year + 1 });
                    }
                }
            }
            // A January date numbered 52 or 53 lies in the last week of the previous year; for
            // example a Friday 1 January has only three January days in its week.
            if ((pDate.Month == 1) && (weekNumber >= 52))
                return (new ISOWeek() { Week = weekNumber, Year = pDate.Year - 1 });
            else
                return (new ISOWeek() { Week = weekNumber, Year = pDate.Year });
        }

        /// <summary>
        /// Formatted ISO Week
        /// </summary>
        /// <param name="pDateTime">time data</param>
        /// <param name="pInputStr">\\w = week \\ww = week,2digits \\ww-yy = weekandyear \\d = Day \\mm = Month</param>
        /// <param name="pCultureInfo">Culture info</param>
        /// <param name="pFirstDayOfWeek">First day of week</param>
        /// <param name="pAlwaysTwoDigits">True = always two digits</param>
        private static string WeekFormat(DateTime pDateTime, string pInputStr, System.Globalization.CultureInfo pCultureInfo, DayOfWeek pFirstDayOfWeek, bool pAlwaysTwoDigits)
        {
            ISOWeek week = DateTimeExtensions.GetIsoWeek(pDateTime, pCultureInfo, pFirstDayOfWeek);
            string weekStr = Convert.ToString(week.Week);

            // Padding happens only when asked, so "ww" for week 7 gives "07" while "w" gives "7".
            if (pAlwaysTwoDigits && weekStr.Length < 2) weekStr = "0" + weekStr;
            // The backslash makes DateTime.ToString in Format treat the following character as a
            // literal.
            return "\\" + weekStr;
        }

        private static string WeekAndYearFormat(DateTime pDateTime, string pInputStr, System.Globalization.CultureInfo pCultureInfo, DayOfWeek pFirstDayOfWeek)
        {
            ISOWeek week = DateTimeExtensions.GetIsoWeek(pDateTime, pCultureInfo, pFirstDayOfWeek);
            string weekStr = Convert.ToString(week.Week);
            if (weekStr.Length < 2) weekStr = "0" + weekStr;
            string yearStr = Convert.ToString(week.Year);
            // Keeps the last two digits of a four-digit year, so week 7 of a year ending in 15
            // returns "\15-07".
            if (yearStr.Length >= 4) yearStr = yearStr.Substring(2);
            return "\\" + yearStr + "-" + weekStr;
        }

        private static string DayOfWeekOneLetterFormat(DateTime pDateTime, bool pUpperCase, System.Globalization.CultureInfo pCultureInfo)
        {
            // Takes the first character of the culture's abbreviated day name.
            string retval = pDateTime.ToString("ddd", pCultureInfo.DateTimeFormat).Substring(0, 1);
            if (pUpperCase) retval = retval.ToUpper();
                else retval = retval.ToLower();
            return ("\\" + retval);
        }

        private static string MonthOneLetterFormat(DateTime pDateTime, bool pUpperCase, System.Globalization.CultureInfo pCultureInfo)
        {
            string retvalSpecial = pDateTime.ToString("MMM", pCultureInfo.DateTimeFormat);
            string retval = pDateTime.ToString("MMM", pCultureInfo.DateTimeFormat).Substring(0, 1);
            if (pUpperCase) retval = retval.ToUpper();
            else retval = retval.ToLower();
            return ("\\" + retval);
        }

        #region Quarter
        /// <summary>
        /// Gets the quarter of a specified date.
        /// </summary>
        /// <param name="pDate">The date.</param>
        /// <param name="pCultureInfo">Current Culture</param>
        /// <returns>The quarter of the specified date.</returns>
        private static int GetQuarter(DateTime pDate, System.Globalization.CultureInfo pCultureInfo)
        {
            int retval = 1;
            // The month comes from the culture's calendar, and any month above 9 maps to quarter
            // 4.
            int month = pCultureInfo.Calendar.GetMonth(pDate);
            if (month >= 1 && month <= 3)
                retval = 1;
            else if (month >= 4 && month <= 6)
                retval = 2;
            else if (month >= 7 && month <= 9)
                retval = 3;
            else
                retval = 4;
            return retval;
        }
        #endregion

    #region Format
        /// <summary>
        /// Formats the date, additionally supporting week, week-and-year, quarter and one-letter day/month tokens
        /// </summary>
        /// <param name="pDateTime"></param>
        /// <returns></returns>
        public static string Format(this DateTime pDateTime, string pInputStr, string pCultureName, DayOfWeek pFirstDayOfWeek)
        {
            string retval = pInputStr;
            // A null or empty name falls back to the current culture; an unknown name makes the
            // CultureInfo constructor throw.
            if (string.IsNullOrEmpty(pCultureName)) pCultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(pCultureName);
            System.Globalization.Calendar c = culture.Calendar;
            // Order matters: "ww-yy" is replaced before "ww", and "ww" before "w", otherwise the
            // shorter tokens would consume parts of the longer ones.
            if (retval.Contains("ww-yy"))
            {
                retval = retval.Replace("ww-yy", WeekAndYearFormat(pDateTime, pInputStr, culture, pFirstDayOfWeek));
            }

            if (retval.Contains("ww"))
            {
                retval = retval.Replace("ww", WeekFormat(pDateTime, pInputStr, culture, pFirstDayOfWeek, true));
            }

            if (retval.Contains("w"))
            {
                retval = retval.Replace("w", WeekFormat(pDateTime, pInputStr, culture, pFirstDayOfWeek, false));
            }
            if (retval.Contains("d1"))
            {
                retval = retval.Replace("d1", DayOfWeekOneLetterFormat(pDateTime, false, culture));
            }

            if (retval.Contains("D1"))
            {
                retval = retval.Replace("D1", DayOfWeekOneLetterFormat(pDateTime, true, culture));
            }

            if (retval.Contains("m1"))
            {
                retval = retval.Replace("m1", MonthOneLetterFormat(pDateTime, false, culture));
            }

            if (retval.Contains("M1"))
            {
                retval = retval.Replace("M1", MonthOneLetterFormat(pDateTime, true, culture));
            }

            if (retval.Contains("q"))
            {
                // The quarter digit 1 to 4 is escaped like the other inserted values.
                retval = retval.Replace("q", "\\" + GetQuarter(pDateTime, culture).ToString());
            }

            // Whatever is left of the pattern is read as a standard custom format using the
            // culture's DateTimeFormat.
            return (pDateTime.ToString(retval, culture.DateTimeFormat));
        }
    #endregion
    }

    /// <summary>
    /// ISO Week class
    /// </summary>
    public class ISOWeek
    {
        public int Week { get;set; }
        public int Year { get; set; }
        // Intercept calls to ToString() and output the ISO Week as a string
        public override string ToString()
        {
            // Prints a two-digit year and then a two-digit week, so week 5 of a year ending in 09
            // gives "09-05".
            return String.Format("{0:00}-{1:00}", Year % 100, Week);
        }
    }
}
