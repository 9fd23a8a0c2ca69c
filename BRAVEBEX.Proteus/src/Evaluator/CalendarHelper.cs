/*
 * Supplies static date utilities for the evaluator: the fraction of a range covered by another
 * interval, the start of the week, month, quarter or year containing a date, a year-and-week pair
 * from the current culture's calendar, and a loader that downloads iCalendar text and turns its
 * all-day events into a Date/Title DataTable. The download and parse steps are chained by a string
 * marker: a failed download returns text beginning with "#ERROR#", which the parser checks first
 * and answers with null. Network and parse failures also show a modal error box rather than
 * throwing.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BRAVEBEX.Proteus.Evaluator
{
	/// <summary>
	/// Helper functions for calendar manipulation
	/// </summary>
	public class CalendarHelper
	{
		/// <summary>
		/// Returns a number between 0 and 1 representing the percentage that the object dates overlap the range dates
		/// </summary>
		public static double GetOverlapPercent(DateTime pObjectStart, DateTime pObjectEnd, DateTime pRangeStart, DateTime pRangeEnd)
		{
			// Clamp the object interval to the range and measure it against the full range length;
			// e.g. object 10:00–14:00 in range 12:00–16:00 gives 120 / 240 = 0.5.
			DateTime start = (pObjectStart<pRangeStart) ? pRangeStart : pObjectStart;
			DateTime end   = (pObjectEnd>pRangeEnd) ? pRangeEnd : pObjectEnd;
			double totalminutes = pRangeEnd.Subtract(pRangeStart).TotalMinutes;
			// An object wholly outside the range (end before start after clamping) or a
			// zero-length range gives 0 instead of a negative value or a division by zero.
			if (end<start || totalminutes==0)
				return 0;
			return end.Subtract(start).TotalMinutes / totalminutes;
		}

		/// <summary>
		/// Returns the beginning of the first time period
		/// </summary>
		/// <param name="pPeriod">Can be 'w','m','q','y' (week, month, quarter, year)</param>
		public static DateTime GetFirstCurrentDate(string pPeriod)
		{
			return GetFirstCurrentDate(pPeriod, DateTime.Today);
		}

		/// <summary>
		/// Returns the beginning of the first time period
		/// </summary>
		/// <param name="pPeriod">Can be 'w','m','q','y' (week, month, quarter, year)</param>
		public static DateTime GetFirstCurrentDate(string pPeriod, DateTime pFromDate )
		{
			if (!String.IsNullOrEmpty(pPeriod))
			{
				// Matching is case-insensitive; null, empty or any other value falls through to
				// the exception below.
				switch (pPeriod.ToLower())
				{
					case "w":
						var result = pFromDate;
						// Steps back one day at a time, at most six times, until the culture's
						// first day of week; the time of day in pFromDate is kept here, while the
						// other cases return midnight.
						while (result.DayOfWeek != DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
						{
							result = result.AddDays(-1);
						}
						return result;
					case "m":
						return new DateTime(pFromDate.Year, pFromDate.Month, 1);
					case "q":
						// Integer division maps months 1–3, 4–6, 7–9, 10–12 to 0–3; e.g. August
						// (8) gives 7 / 3 = 2, so the first month is 7.
						int quarterNumber = (pFromDate.Month-1) / 3;
						int firstMonthOfQuarter = (quarterNumber*3)+1;
						return new DateTime(pFromDate.Year, firstMonthOfQuarter, 1);
					case "y":
						return new DateTime(pFromDate.Year, 1, 1);
				}
			}
			throw new Exception("Valid value for pPeriod is w|m|q|y");
		}

		/// <summary>
		/// The week number comes from the current culture's calendar, week rule and first day of
		/// week; the year is then corrected for weeks that straddle a year boundary.
		/// </summary>
		public static ISOWeek GetIsoWeek( DateTime pDate )
		{
            var week = DateTimeFormatInfo.CurrentInfo.Calendar.GetWeekOfYear(pDate, DateTimeFormatInfo.CurrentInfo.CalendarWeekRule, DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek);

            // Under the first-four-day rule a December week 53 becomes week 1 of the next year
            // unless Jan 1 or Dec 31 of that year is a Thursday, the condition for a year to have
            // 53 weeks.
            if (DateTimeFormatInfo.CurrentInfo.CalendarWeekRule == CalendarWeekRule.FirstFourDayWeek &&
                week == 53)
            {
                if (pDate.Month == 12)
                {
                    if (new DateTime(pDate.Year, 1, 1).DayOfWeek != DayOfWeek.Thursday &&
                            new DateTime(pDate.Year, 12, 31).DayOfWeek != DayOfWeek.Thursday)
                        return new ISOWeek { Year = pDate.Year + 1, Week = 1 };
                }
            }
            // Early-January days numbered 52 or 53 belong to the last week of the previous year,
            // so only the year changes.
            if (pDate.Month == 1 && week >= 52) return new ISOWeek {Year = pDate.Year -1, Week = week};

            return new ISOWeek { Year = pDate.Year, Week = week };
		}


        /// <summary>
        /// Returns the body decoded as UTF-8; any failure shows a message box and returns "#ERROR#:
        /// " plus the message instead of throwing.
        /// </summary>
        public static string GetCalendarStringFromWebUrl(string pUrlToICSCalendar)
        {
            try
            {
                System.Net.WebClient wc = new System.Net.WebClient();
                wc.Encoding = System.Text.Encoding.UTF8;
                return wc.DownloadString(pUrlToICSCalendar);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error occurred when loading calendar:\r\n" + exc.Message,
                    "Error occurred", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "#ERROR#: " + exc.Message;
            }
        }

        public static System.Data.DataTable GetCalendarDataTableFromWebUrl(string pUrlToICSCalendar)
        {
            string calString = GetCalendarStringFromWebUrl(pUrlToICSCalendar);

            return GetCalendarDataTableFromICSString(calString);

        }

        public static System.Data.DataTable GetCalendarDataTableFromICSString(string pICSCalendarString)
        {
            if (pICSCalendarString.StartsWith("#ERROR#")) return null;

            try
            {
                System.Data.DataTable tbl = new System.Data.DataTable("DSCalendar");

                tbl.Columns.Add("Date", typeof(DateTime));
                tbl.Columns.Add("Title", typeof(string));

                string ical = pICSCalendarString;

                // Only chunks with a date-only DTSTART (VALUE=DATE) and a SUMMARY line yield a
                // row, so timed events are skipped; Multiline lets ^ and $ anchor per line, and
                // \r? keeps a CRLF carriage return out of the title.
                string datePattern = @"^DTSTART;VALUE=DATE:(?<y>\d{4})(?<m>\d{2})(?<d>\d{2})";
                string eventPattern = @"^SUMMARY:(?<t>.+?)\r?$";

                // Each chunk holds the lines up to the next event marker, and the first match of
                // each pattern in it is used; text before the first event adds a row only if it
                // matches both patterns.
                string[] eventStrings = ical.Split(new string[] { "BEGIN:VEVENT", "BEGIN:VEVENT" }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < eventStrings.Length; i++)
                {
                    Match mDate = Regex.Match(eventStrings[i], datePattern, RegexOptions.Multiline);
                    Match mEvent = Regex.Match(eventStrings[i], eventPattern, RegexOptions.Multiline);

                    if (mDate.Success && mEvent.Success)
                    {
                        System.Data.DataRow row = tbl.NewRow();
                        // The date is built from the yyyymmdd digits; an impossible value such as
                        // month 13 throws and is handled by the catch below.
                        row["Date"] = new DateTime(int.Parse(mDate.Groups["y"].Value), int.Parse(mDate.Groups["m"].Value), int.Parse(mDate.Groups["d"].Value));
                        row["Title"] = mEvent.Groups["t"].Value;

                        tbl.Rows.Add(row);
                    }

                }

                return tbl;
            }
            catch (Exception exc)
            {
                // Any failure discards all rows collected so far by returning null.
                MessageBox.Show("Error occurred when parsing calendar:\r\n" + exc.Message,
                    "Error occurred", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }

        }


    }

    /// <summary>
    /// Holds a year and week; ToString prints the year modulo 100 and the week, both zero-padded
    /// and joined by a hyphen, e.g. week 7 of a year ending in 05 gives "05-07".
    /// </summary>
    public class ISOWeek
	{
		public int Week {get; set;}
		public int Year {get; set;}
		
		public override string ToString()
		{
			return string.Format("{0:00}-{1:00}", Year % 100, Week);
		}
	}
}
