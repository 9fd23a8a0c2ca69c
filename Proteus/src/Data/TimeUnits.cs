/*
 * Builds and holds the ordered list of time units used to bucket dates between one fixed minimum
 * and maximum. Three AddTimeUnits overloads fill the list from configuration entries, from a table
 * of period rows, or from a semicolon-separated list of date formats. Each overload clears the
 * list first, logs and skips any entry that throws, and returns how many units it added.
 * CreateTimeUnit picks the concrete unit class for an entry. Find and FindDefaultTimeUnit look
 * units up afterwards; the default lookup reads a workspace override once and caches it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BRAVEBEX.Proteus.Data;
using ProteusType = BRAVEBEX.Proteus.Configuration;
using SysType = System;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraCharts;

namespace Proteus.Data
{
	public class TimeUnits
	{
		/// <summary>
		/// Exposes the live list itself, so callers adding or removing through it change this
		/// collection directly.
		/// </summary>
		public List<BaseTimeUnit> Data { get { return gData; } }

		/// <summary>
		/// Date range handed to every unit built by this instance; the constructor overwrites these
		/// defaults.
		/// </summary>
		private DateTime gMinDateTime = DateTime.MinValue;
		private DateTime gMaxDateTime = DateTime.MaxValue;
		private List<BaseTimeUnit> gData = new List<BaseTimeUnit>();

		/// <summary>
		/// Cache flag for FindDefaultTimeUnit, so the workspace expression is evaluated only on the
		/// first call.
		/// </summary>
		private Boolean gDefaultTimeUnitDone = false;
		/// <summary>
		/// Lower-cased forced unit caption, or an empty string when no override is configured; it
		/// stays null until the first lookup.
		/// </summary>
		private String gDefaultTimeUnit = null;

		public TimeUnits(DateTime pMinDateTime, DateTime pMaxDateTime)
		{
			gMinDateTime = pMinDateTime;
			gMaxDateTime = pMaxDateTime;
		}

		public class TimeUnitInfo
		{
			public DateTime PeriodStartDate { get; set; }
			public String LegendText { get; set; }
		}

		public class TimeUnitInfoGroup
		{
			public String TimeUnitEnum { get; set; }
			public String TimeUnitText { get; set; }

			public List<TimeUnitInfo> TimeUnitInfoList { get { return gTimeUnitInfoList; } }
			private List<TimeUnitInfo> gTimeUnitInfoList = new List<TimeUnitInfo>();

			/// <summary>
			/// Groups count as equal by TimeUnitEnum alone, ignoring the text and the period list.
			/// </summary>
			public override bool Equals(object obj) // mandatory
			{
				TimeUnitInfoGroup o = (TimeUnitInfoGroup)obj;
				return this.TimeUnitEnum == o.TimeUnitEnum;
			}
			/// <summary>
			/// Weights each character by its position, so for "ab" the result is 97 + (98 + 256) =
			/// 451.
			/// </summary>
			public override int GetHashCode() // mandatory
			{
				string toHash = this.TimeUnitEnum;
				int result = 0;
				int j = 0;
				for (int i = 0; i < toHash.Length; i++) result += toHash[i] + j++ * 256;
				return result;
			}
		}

		/// <summary>
		/// Checks run in a fixed order, so the first match decides the class. A "[week]" format
		/// wins over everything, then the cutoff flag, then Month, Year, and Quarter or a
		/// "[quarter]" format. Anything else becomes a GeneralTimeUnit, which is captioned with the
		/// measure unit's name and initialised with true. The method returns null when the chosen
		/// unit's Init reports failure.
		/// </summary>
		public static BaseTimeUnit CreateTimeUnit(DateTime pMinDateTime, DateTime pMaxDateTime, String pCaption, DateTimeMeasureUnit pDateTimeMeasurementUnit,
			String pDateFormat, Boolean pIsCutoff, String pCutoffRule, String pCultureName, DayOfWeek pFirstDayOfWeek, Boolean pDefault)
		{
			BaseTimeUnit timeUnit = null;

			if (pDateFormat.ToLower().CompareTo("[week]") == 0)
			{
				WeekTimeUnit timeUnit2 = new WeekTimeUnit(pCaption, pDateFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek);
				if (timeUnit2.Init(false)) timeUnit = timeUnit2;
			}
			else
			{
				if (pIsCutoff)
				{
					MonthDayCutOffTimeUnit timeUnit2 = new MonthDayCutOffTimeUnit(pCaption, pDateFormat, pCutoffRule, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek);
					if (timeUnit2.Init(false)) timeUnit = timeUnit2;
				}
				else
				{
					if (pDateTimeMeasurementUnit == DateTimeMeasureUnit.Month)
					{
						MonthTimeUnit timeUnit2 = new MonthTimeUnit(pCaption, pDateFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek);
						timeUnit2.DateTimeMeasureUnit = pDateTimeMeasurementUnit;
						if (timeUnit2.Init(false)) timeUnit = timeUnit2;
					}
					else if (pDateTimeMeasurementUnit == DateTimeMeasureUnit.Year)
					{
						YearTimeUnit timeUnit2 = new YearTimeUnit(pCaption, pDateFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek);
						timeUnit2.DateTimeMeasureUnit = pDateTimeMeasurementUnit;
						if (timeUnit2.Init(false)) timeUnit = timeUnit2;
					}
					else if (pDateTimeMeasurementUnit == DateTimeMeasureUnit.Quarter || pDateFormat.ToLower().CompareTo("[quarter]") == 0)
					{
						QuarterTimeUnit timeUnit2 = new QuarterTimeUnit(pCaption, pDateFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek);
						if (timeUnit2.Init(false)) timeUnit = timeUnit2;
					}
					else
					{
						GeneralTimeUnit timeUnit2 = new GeneralTimeUnit(pDateTimeMeasurementUnit.ToString(), pDateFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek);
						if (timeUnit2.Init(true)) timeUnit = timeUnit2;
					}
				}
			}
			// The default flag is set only on a unit that was actually created; null passes
			// straight through.
			if (timeUnit != null) timeUnit.Default = pDefault;
			return timeUnit;
		}

        public Int32 AddTimeUnits(List<ProteusType.TimeUnit> pTimeUnits, String pCutoffRule, String pCultureName, DayOfWeek pFirstDayOfWeek, String pLogSource)
        {
            Int32 count = 0;
            // When no culture is given, the current thread culture's name is used so that every
            // unit gets one.
            if (String.IsNullOrEmpty(pCultureName)) pCultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
            gData.Clear();

            foreach (BRAVEBEX.Proteus.Configuration.TimeUnit timeUnit in pTimeUnits)
            {
                // Each entry has its own try block, so one bad entry is logged and the remaining
                // entries are still built.
                try
                {
                    BaseTimeUnit timeUnit2 = CreateTimeUnit(gMinDateTime, gMaxDateTime, timeUnit.Caption, timeUnit.MeasurementUnit,
                        timeUnit.DateFormat, timeUnit.IsCutoff(), pCutoffRule, pCultureName, pFirstDayOfWeek, timeUnit.IsDefault);
                    if (timeUnit2 != null)
                    {
                        gData.Add(timeUnit2);
                        count++;
                    }
                }
                catch (Exception e)
                {
                    Log.AddLogMessage(pLogSource, LogInfoType.Error, String.Format("AddTimeUnits failed: {0}, {1}", timeUnit.DateFormat, e.GetCustomExceptionMessage()));
                }
            }
            return count;
        }

		public BaseTimeUnit FindDefaultTimeUnit()
		{
			BaseTimeUnit result;
			// The override expression is evaluated once per instance; later calls reuse the cached
			// string even if the workspace changes.
			if (!gDefaultTimeUnitDone)
			{
				Object obj = GeneralUtil.EvaluateWorkspaceSystemExpression(ProteusType.SystemExpressionName.SYSTEM_HISTOGRAM_FORCETIMEUNIT);
				if (obj != null) gDefaultTimeUnit = obj.ToString().ToLower(); else gDefaultTimeUnit = "";
                gDefaultTimeUnitDone = true;
			}
			
			result = null;
			// With no override, the unit flagged Default is used. Because the loop does not break,
			// the last flagged unit in list order wins.
			if (String.IsNullOrEmpty(gDefaultTimeUnit))
			{
				foreach (BaseTimeUnit timeUnit in Data)
				{
					if (timeUnit.Default)					
					{
						result = timeUnit;
					}
				}
			}
			else
			{
				foreach (BaseTimeUnit timeUnit in Data)
				{
                    // The override is matched against captions without regard to case, and again
                    // the last match wins. If no caption matches, the result is null rather than
                    // the flagged default.
                    if (timeUnit.Caption.ToLower().CompareTo(gDefaultTimeUnit) == 0)
					{
						result = timeUnit;
					}
				}
			}
			return result;
		}

        /// <summary>
        /// Rows are first grouped by TimeUnitText, and each group then becomes one cutoff unit.
        /// </summary>
        public Int32 AddTimeUnits(QSBaseTable pTimeUnitTable, String pLogSource)
        {
            Int32 count = 0;
            gData.Clear();

            String timeUnitText = "";
            String timeUnitEnum = "";
            DateTime periodStartDate;
            String legendText = "";
            Dictionary<string, TimeUnitInfoGroup> dicTimeUnitInfoGroup = new Dictionary<string, TimeUnitInfoGroup>();
            TimeUnitInfoGroup timeUnitInfoGroup = null;

            // A failure on any row stops reading, but the groups collected so far are still turned
            // into units below.
            try
            {
                foreach (DataRow row in pTimeUnitTable.Rows)
                {
                    timeUnitText = Convert.ToString(row["TimeUnitText"]);
                    timeUnitEnum = Convert.ToString(row["TimeUnitEnum"]);
                    periodStartDate = Convert.ToDateTime(row["PeriodStartDate"]);
                    legendText = Convert.ToString(row["LegendText"]);

                    // A group's TimeUnitEnum comes from the first row with that text; later rows
                    // only add periods to it.
                    if (dicTimeUnitInfoGroup.ContainsKey(timeUnitText)) timeUnitInfoGroup = dicTimeUnitInfoGroup[timeUnitText];
                    else
                    {
                        timeUnitInfoGroup = new TimeUnitInfoGroup { TimeUnitEnum = timeUnitEnum, TimeUnitText = timeUnitText };
                        dicTimeUnitInfoGroup.Add(timeUnitText, timeUnitInfoGroup);
                    }
                    timeUnitInfoGroup.TimeUnitInfoList.Add(new TimeUnitInfo { LegendText = legendText, PeriodStartDate = periodStartDate });
                }
            }
            catch (Exception e)
            {
                Log.AddLogMessage(pLogSource, LogInfoType.Error, String.Format("AddTimeUnits failed: {0}, {1}", pTimeUnitTable.SqlTableName, e.GetCustomExceptionMessage()));
            }

            foreach (var tg in dicTimeUnitInfoGroup.Values)
            {
                try
                {
					BaseTimeUnit timeUnit2 = CutOffTimeUnit.CreateTimeUnitCutOff(gMinDateTime, gMaxDateTime, tg);
					if (timeUnit2 != null)
                    {
						// Init runs before the unit is added, but unlike the other overloads its
						// return value does not decide whether the unit is included.
						timeUnit2.Init(false);
                        gData.Add(timeUnit2);
                        count++;
                    }
                }
                catch (Exception e)
                {
                    Log.AddLogMessage(pLogSource, LogInfoType.Error, String.Format("AddTimeUnits failed: {0}, {1}", tg.TimeUnitEnum, e.GetCustomExceptionMessage()));
                }
            }
            return count;
        }

		public Int32 AddTimeUnits(String pTimeUnit_DateFormats, String pCultureName, DayOfWeek pFirstDayOfWeek, String pLogSource)
		{
			Int32 count = 0;
            // An empty input falls back to three units: a day-level format, a week unit and a
            // month-year format.
            if (String.IsNullOrEmpty(pTimeUnit_DateFormats)) pTimeUnit_DateFormats = "dd.MM.yy;[Week];MMM-yy";
			if (String.IsNullOrEmpty(pCultureName)) pCultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
			gData.Clear();

			String[] dateFormats = pTimeUnit_DateFormats.Split(new char[] { ';' });
			for (Int32 idx = 0; idx < dateFormats.Length; idx++)
			{
				try
				{
					// Both "[week]" and "week" in any case select a week unit captioned "Week".
					// Every other segment becomes a GeneralTimeUnit whose caption is the format
					// string itself.
					if (dateFormats[idx].ToLower().CompareTo("[week]") == 0 || dateFormats[idx].ToLower().CompareTo("week") == 0)
					{
						WeekTimeUnit timeUnit2 = new WeekTimeUnit("Week", dateFormats[idx], gMinDateTime, gMaxDateTime, pCultureName, pFirstDayOfWeek);
						if (timeUnit2.Init(false))
						{
							gData.Add(timeUnit2);
							count++;
						}
					}
					else
					{
						GeneralTimeUnit timeUnit2 = new GeneralTimeUnit(dateFormats[idx], dateFormats[idx], gMinDateTime, gMaxDateTime, pCultureName, pFirstDayOfWeek);
						if (timeUnit2.Init(true))
						{
							gData.Add(timeUnit2);
							count++;
						}
					}
				}
				catch (Exception e)
				{
					Log.AddLogMessage(pLogSource, LogInfoType.Error, String.Format("AddTimeUnits failed: {0}, {1}", dateFormats[idx], e.GetCustomExceptionMessage()));
				}
			}
			return count;
		}

		public void Clear()
		{
			gData.Clear();
		}

		public BaseTimeUnit this[Int32 pIdx]
		{
			get
			{
				return gData[pIdx];
			}
		}

		public Int32 Count
		{
			get
			{
				return gData.Count;
			}
		}

        /// <summary>
        /// Returns the first unit in list order that passes both the format test and one of the
        /// type tests, or null if none does.
        /// </summary>
        public BaseTimeUnit Find(DateTimeMeasureUnit pDateTimeMeasurementUnit, String pFormatString, Boolean pIsCutoff)
		{
			BaseTimeUnit res = null;

			foreach (BaseTimeUnit timeUnit in gData)
			{
				// A null format string accepts every unit's format; otherwise formats are compared
				// without regard to case.
				if (pFormatString == null || pFormatString.ToLower().CompareTo(timeUnit.DateTimeFormat.ToLower()) == 0)
				{
                    // General and cutoff units match on an equal measure unit, and these tests
                    // come before the class-specific tests below.
                    if (pDateTimeMeasurementUnit == timeUnit.DateTimeMeasureUnit && timeUnit is GeneralTimeUnit)
					{
						res = timeUnit;
						break;
					}
                    else if (pDateTimeMeasurementUnit == timeUnit.DateTimeMeasureUnit && timeUnit is CutOffTimeUnit)
					{
						res = timeUnit;
						break;
					}
					else if (pDateTimeMeasurementUnit == DateTimeMeasureUnit.Week && timeUnit is WeekTimeUnit)
					{
						res = timeUnit;
						break;
					}
					else if (pDateTimeMeasurementUnit == DateTimeMeasureUnit.Month)
					{
						// pIsCutoff matters only for Month. With it set, only a
						// MonthDayCutOffTimeUnit matches; without it, only a MonthTimeUnit does.
						if (timeUnit is MonthDayCutOffTimeUnit && pIsCutoff)
						{
							res = timeUnit;
							break;
						}
						else if (timeUnit is MonthTimeUnit && !pIsCutoff)
						{
							res = timeUnit;
							break;
						}
					}
					else if (pDateTimeMeasurementUnit == DateTimeMeasureUnit.Quarter && timeUnit is QuarterTimeUnit)
					{
						res = timeUnit;
						break;
					}
					else if (pDateTimeMeasurementUnit == DateTimeMeasureUnit.Year && timeUnit is YearTimeUnit)
					{
						res = timeUnit;
						break;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Appends without clearing the list or checking for duplicates, unlike the AddTimeUnits
		/// overloads.
		/// </summary>
		public void AddTimeUnit(BaseTimeUnit pBaseTimeUnit)
		{
			gData.Add(pBaseTimeUnit);
		}
	}
}
