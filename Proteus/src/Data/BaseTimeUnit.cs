/*
 * Builds per-day TimeData lists over a date range and turns them into period entries for a chart
 * axis. Init walks MinDateTime to MaxDateTime one day at a time, labels each day with GetUnitStr,
 * and marks Changed on the days that stand for a period. GetChanged then collects those marked
 * entries and stretches each one over the later unmarked days that share its label.
 * GeneralTimeUnit labels days with the configured format and can pick a DateTimeMeasureUnit from
 * how often the labels change. WeekTimeUnit labels whole weeks, merges short week-53 runs into the
 * following week 01, and moves each marked entry's Date to the last day before the next marked
 * one. The culture, calendar and first day of week set up by InitCulture are shared by all of this
 * labelling and period arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DevExpress.XtraCharts;
using Garlevan.Project;

namespace Proteus.Data
  {
  public class BaseTimeUnit
    {

    /// <summary>
    /// Defaults to the current culture's name; the full constructor replaces it only when given a
    /// non-empty name.
    /// </summary>
    protected String gCultureName = CultureInfo.CurrentCulture.Name;
    /// <summary>
    /// This and gCalendar stay null after the parameterless constructor, because only the full
    /// constructor calls InitCulture, and WeekTimeUnit.GetFirstDayInPeriod reads gCalendar.
    /// </summary>
    protected CultureInfo gCultureInfo;
    protected Calendar gCalendar;
    protected CalendarWeekRule gCalendarWeekRule;
    /// <summary>
    /// Monday unless the full constructor passes another day; used both for formatting labels and
    /// for week boundary arithmetic.
    /// </summary>
    protected DayOfWeek gStartOfWeek = DayOfWeek.Monday;
    private String gDateTimeFormat = "";
    // The possible data
    protected List<TimeData> gData = new List<TimeData>();
    private DateTimeMeasureUnit gDateTimeMeasureUnit = DateTimeMeasureUnit.Week;

    public String Caption
      {
      get; set;
      }
    public String DateTimeFormat
      {
      get { return gDateTimeFormat; }
      set { gDateTimeFormat = value; }
      }
    /// <summary>
    /// Inclusive range walked by Init and the default range of GetChanged(); the parameterless
    /// constructor sets it to the whole DateTime range.
    /// </summary>
    protected DateTime MinDateTime
      {
      get;
      set;
      }
    protected DateTime MaxDateTime
      {
      get;
      set;
      }
    public DateTimeMeasureUnit DateTimeMeasureUnit
      {
      get { return gDateTimeMeasureUnit; }
      set { gDateTimeMeasureUnit = value; }
      }
    public Boolean Default
      {
      get;
      set;
      }
    public BaseTimeUnit()
      {
      MinDateTime = DateTime.MinValue;
      MaxDateTime = DateTime.MaxValue;
      }
    public BaseTimeUnit(String pCaption, String pDateTimeFormat, 
      DateTime pMinDateTime, DateTime pMaxDateTime, String pCultureName, DayOfWeek pFirstDayOfWeek)
      {
      this.Caption = pCaption;
      gDateTimeFormat = pDateTimeFormat;
      MinDateTime = pMinDateTime;
      MaxDateTime = pMaxDateTime;
      if (!String.IsNullOrEmpty(pCultureName))
        gCultureName = pCultureName;
      gStartOfWeek = pFirstDayOfWeek;
      InitCulture();
      }
    public virtual bool GetIsCutOff()
      {
      return false;
      }
    /// <summary>
    /// The base class builds nothing and returns false. Subclasses fill gData and return true only
    /// when MaxDateTime is after MinDateTime.
    /// </summary>
    public virtual bool Init(bool pAutoDetectDateTimeMeasurementUnit)
      {
      return false;
      }
      
    /// <summary>
    /// Identity in the base class, so GetChanged's period matches reduce to exact date equality;
    /// WeekTimeUnit snaps dates to week bounds instead.
    /// </summary>
    public virtual DateTime GetFirstDayInPeriod(DateTime pDateTime)
      {
      return pDateTime;
      }
    public virtual DateTime GetLastDayInPeriod(DateTime pDateTime)
      {
      return pDateTime;
      }
    protected void InitCulture()
      {      
      // The CultureInfo is created fresh here, so setting FirstDayOfWeek on its DateTimeFormat
      // affects only this instance; gCalendarWeekRule keeps the culture's own rule.
      gCultureInfo = new CultureInfo(gCultureName);
      gCalendar = gCultureInfo.Calendar;
      gCalendarWeekRule = gCultureInfo.DateTimeFormat.CalendarWeekRule;
      gCultureInfo.DateTimeFormat.FirstDayOfWeek = gStartOfWeek;
      }
    public void Clear()
      {
      gData.Clear();
      }
    public TimeData this[int pIdx]
      {
      get { return gData[pIdx]; }
      }
    public int Count
      {
      get { return gData.Count; }
      }
    public virtual String GetUnitStr(DateTime pDateTime)
      {
      // Formats with the configured pattern, culture and first day of week; GeneralTimeUnit's
      // change detection compares these strings day by day.
      return pDateTime.Format(DateTimeFormat, gCultureName, gStartOfWeek);
      }
    /// <summary>
    /// Returns an empty list unless pFromDate is before pToDate. A marked entry is kept when it
    /// lies wholly inside the range, or when its period start equals that of pFromDate, or its
    /// period end equals that of pToDate, so partly covered edge periods are still included. An
    /// unmarked entry whose label equals the last kept entry's label moves that entry's Date
    /// forward to its own.
    /// </summary>
    public virtual TimeDataList GetChanged(DateTime pFromDate, DateTime pToDate)
      {
      TimeDataList vContainer = new TimeDataList();
      // Tracks where the next period begins: pFromDate at first, then the day after each marked
      // entry's Date, whether or not that entry was kept.
      DateTime vDate = pFromDate;
      if (pFromDate < pToDate)
        {
        String vValue = "";
        DateTime vStartDateTime = this.GetFirstDayInPeriod(pFromDate);
        DateTime vFinishDateTime = this.GetLastDayInPeriod(pToDate);
        
        foreach (TimeData vTD in gData)
          {
          if (vTD.Changed)
            {
            if ((vTD.StartDate >= pFromDate && vTD.Date <= pToDate) || vStartDateTime == GetFirstDayInPeriod(vTD.StartDate)
              || vFinishDateTime == this.GetLastDayInPeriod(vTD.Date))
              {
              // Example: if the previous marked entry's Date is 7 Jan, an entry here with no
              // StartDate gets 8 Jan.
              if (vTD.StartDate == DateTime.MinValue)//-- StartDate has the original date (no adjustments), _
                vTD.StartDate = vDate;//- Date hav adgisted dates (based on the startDayOfWeek)
              
              vContainer.Add(vTD);
              
              vValue = vTD.Value;
              }
            vDate = vTD.Date.AddDays(1);
            }
          else if (vContainer.Count > 0 && vTD.Value == vValue)
            {
            // This changes the object held in gData as well, since both lists hold the same
            // reference.
            vContainer[vContainer.Count - 1].Date = vTD.Date;
            }
          }
        }

      return vContainer;
      }
    /// <summary>
    /// Returns only changed values
    /// </summary>
    /// <returns></returns>
    public TimeDataList GetChanged()
      {
      // Uses the full Min/Max range set at construction.
      return this.GetChanged(MinDateTime, MaxDateTime);
      }
    public override string ToString()
      {
      return Caption;
      }
    public override bool Equals(object obj)
      {
      // Two units count as equal when their measure unit and format match; Caption, culture and
      // range are ignored.
      if (obj is BaseTimeUnit)
        {
        BaseTimeUnit vTimeUnit = obj as BaseTimeUnit;
        return (this.DateTimeMeasureUnit == vTimeUnit.DateTimeMeasureUnit && this.DateTimeFormat == vTimeUnit.DateTimeFormat);
        }
      else
        return false;
      }
    }

  /// <summary>
  /// Unit whose periods are runs of consecutive days that share the same GetUnitStr text under the
  /// configured format.
  /// </summary>
  public class GeneralTimeUnit : BaseTimeUnit
    {
    public GeneralTimeUnit(String pCaption, String pDateTimeFormat, 
      DateTime pMinDateTime, DateTime pMaxDateTime, String pCultureName, DayOfWeek pFirstDayOfWeek)
      : base(pCaption, pDateTimeFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek)
      {
      }
    /// <summary>
    /// Appends to gData without clearing it, so a second call adds another pass unless Clear runs
    /// first. Returns false and adds nothing when MaxDateTime is not after MinDateTime.
    /// </summary>
    public override bool Init(bool pAutoDetectDateTimeMeasurementUnit)
      {
      bool vInited = false;

      String vPreviusStr = null;
      // Counts label changes, not periods: a range covering three months has two.
      int vCutOffCount = 0;
      if (MaxDateTime > MinDateTime)
        {
        DateTime vDateTime = MinDateTime;
        while (vDateTime <= MaxDateTime)
          {
          String vStr = GetUnitStr(vDateTime);
          if (vPreviusStr != null)
            {
            if (!vPreviusStr.Equals(vStr))
              {
              // Mark that date time should be used as a change point
              if (vCutOffCount == 0 && gData.Count > 0)
                {
                // Runs only at the first change. The first run is represented by its last day,
                // with StartDate pointing back to the range's first day. Later runs are
                // represented by their first day, which is flagged when it is added.
                TimeData vPreviousTimeData = gData[gData.Count - 1];
                vPreviousTimeData.Changed = true;
                vPreviousTimeData.StartDate = gData[0].Date;
                }
              gData.Add(new TimeData(vDateTime, vDateTime, vStr, true));
              vCutOffCount++;
              }
            else
              gData.Add(new TimeData(vDateTime, vDateTime, vStr, false));
            }
          else
            gData.Add(new TimeData(vDateTime, vDateTime, vStr, false));

          vPreviusStr = vStr;
          // Steps exactly one day, so any time of day on MinDateTime is carried along.
          vDateTime = vDateTime + new TimeSpan(1, 0, 0, 0);
          }
        // With no label change at all, the last day becomes the single marked entry covering the
        // whole range.
        if (vCutOffCount == 0 && gData.Count > 0)
          {
          gData[gData.Count - 1].Changed = true;
          gData[gData.Count - 1].StartDate = gData[0].Date;
          }
        vInited = true;
        if (pAutoDetectDateTimeMeasurementUnit)
          {
          // Average days per label change, or the total day count when nothing changed. Example: a
          // full year labelled by month has 11 changes; 365/11 is about 33.2, which is below 60,
          // so Month is chosen. Thirty-one daily labels give 31/30, about 1.03, so Day is chosen.
          double vDataPointsPerDateTimeType = gData.Count;
          if (vCutOffCount > 0)
            {
            vDataPointsPerDateTimeType = ((double)gData.Count) / vCutOffCount;
            }
          if (vDataPointsPerDateTimeType < 4)
            {
            DateTimeMeasureUnit = DateTimeMeasureUnit.Day;
            }
          else if (vDataPointsPerDateTimeType < 15)
            {
            DateTimeMeasureUnit = DateTimeMeasureUnit.Week;
            }
          else if (vDataPointsPerDateTimeType < 60)
            {
            DateTimeMeasureUnit = DateTimeMeasureUnit.Month;
            }
          else if (vDataPointsPerDateTimeType < 150)
            {
            DateTimeMeasureUnit = DateTimeMeasureUnit.Quarter;
            }
          else
            DateTimeMeasureUnit = DateTimeMeasureUnit.Year;
          }
        }
      return vInited;
      }
    }
  /// <summary>
  /// Week periods keyed by the "ww-yy" format, whose text puts the year first (28 Dec 2020 gives
  /// "20-53"), with extra handling where a week spans a year end.
  /// </summary>
  public class WeekTimeUnit : BaseTimeUnit
    {
    public WeekTimeUnit(String pCaption, String pDateTimeFormat, 
      DateTime pMinDateTime, DateTime pMaxDateTime, String pCultureName, DayOfWeek pFirstDayOfWeek)
      : base(pCaption, pDateTimeFormat, pMinDateTime, pMaxDateTime, pCultureName, pFirstDayOfWeek)
      {
      }
    /// <summary>
    /// Sets the string that represents one week
    /// </summary>
    /// <param name="pDateTime"></param>
    /// <returns></returns>
    public override string GetUnitStr(DateTime pDateTime)
      {
      // Ignores the DateTimeFormat passed to the constructor and always uses the week pattern.
      return pDateTime.Format("ww-yy", gCultureName, gStartOfWeek);
      }
    /// <summary>
    /// Steps back to the most recent gStartOfWeek using DayOfWeek numbering, where Sunday is 0.
    /// With Monday as the start, a Wednesday (3) moves 1-3 = -2 days and a Sunday (0) moves 1-0-7 =
    /// -6 days. The result is at midnight.
    /// </summary>
    public override DateTime GetFirstDayInPeriod(DateTime pDate)
      {
      DateTime vNewTime = pDate;
      DayOfWeek vDayOfWeek = gCalendar.GetDayOfWeek(pDate);
      if (vDayOfWeek > gStartOfWeek)
        {
        vNewTime = pDate.AddDays(gStartOfWeek - vDayOfWeek);
        }
      else if (vDayOfWeek == gStartOfWeek)
        {
        vNewTime = pDate;
        }
      else
        {
        vNewTime = pDate.AddDays(gStartOfWeek - vDayOfWeek - 7);
        }
      return new DateTime(vNewTime.Year, vNewTime.Month, vNewTime.Day);
      }
    public override DateTime GetLastDayInPeriod(DateTime pDate)
      {
      // Always six days after the period start, so a week spans seven days even when the range
      // ends inside it.
      return GetFirstDayInPeriod(pDate).AddDays(6);
      }
    
    /// <summary>
    /// Counts how many entries at the end of gData carry pUnitString, ignoring case, and stops at
    /// the first one that differs; returns 0 for an empty list.
    /// </summary>
    private int DaysInWeek(String pUnitString)
      {
      int vDays = 0;
      int vIdx = gData.Count - 1;
      bool vContinue = true;
      while (vContinue && vIdx >= 0)
        {
        if (gData[vIdx].Value.ToLower().CompareTo(pUnitString.ToLower()) == 0)
          {
          vDays++;
          }
        else
          vContinue = false;
        vIdx--;
        }
      return vDays;
      }
    private List<TimeData> GetWeek53_01Data()
      {//-- Performed first on a list starting on week 52 and below
      // Keeps gData order; week-01 days that come before any week-53 day are left out.
      List<TimeData> vTDList = new List<TimeData>();
      bool vFound53 = false;
      foreach (TimeData vTD in gData)
        {
        if (vTD.Value.EndsWith("53"))
          {
          vTDList.Add(vTD);
          vFound53 = true;
          }
        else if (vTD.Value.EndsWith("01")
          & vFound53)
          vTDList.Add(vTD);
        }
      return vTDList;
      }
    /// <summary>
    /// Folds a short week 53 into the following week 01. The first week-53 day becomes the period's
    /// marked start, every week-53 day takes week 01's label, and week-01 days lose their mark so
    /// they count as continuation days. With an empty week-01 list the labels stay and only the
    /// first day is marked. Returns how many week-53 days were visited.
    /// </summary>
    private int AdjustUnitStr(List<TimeData> pDaysWeek53, List<TimeData> pDaysWeek01)
      {
      int vNoOfAdjustments = 0;
      foreach (TimeData vTD in pDaysWeek53)
        {
        if (vNoOfAdjustments == 0)
          vTD.Changed = true;
        if (pDaysWeek01.Count > 0)
          vTD.Value = pDaysWeek01[0].Value;
        vNoOfAdjustments++;
        }
      foreach (TimeData vTD in pDaysWeek01)
        {
        vTD.Changed = false;
        }
      return vNoOfAdjustments;
      }
    /// <summary>
    /// Groups the collected days into a week-53 run followed by its week-01 run; a new week-53 day
    /// after week-01 days closes the previous group. A group is merged only when neither part is a
    /// full seven days and together they make seven, for example 3 days of week 53 plus 4 of week
    /// 01. Returns the number of merged groups.
    /// </summary>
    private int AdjustForWeek53()
      {
      int vAdjustmentCount = 0;
      List<TimeData> vTDList = GetWeek53_01Data();
      if (vTDList.Count > 0)
        {
        List<TimeData> vTDWk53List = new List<TimeData>();
        List<TimeData> vTDWk01List = new List<TimeData>();
        String vUnitBegin53 = "";
        String vUnitBegin01 = "";
        int vIdx = 0;
        foreach (TimeData vTD in vTDList)
          {
          vIdx++;
          if (vTD.Value.EndsWith("53"))
            {
            vUnitBegin53 = vTD.Value;
            if (vTDWk01List.Count > 0)
              {
              if (vTDWk53List.Count != 7
                && vTDWk01List.Count != 7&& vTDWk53List.Count + vTDWk01List.Count == 7)
                {
                if(AdjustUnitStr(vTDWk53List, vTDWk01List) > 0)
                  vAdjustmentCount++;
                }
              vTDWk01List.Clear();
              vTDWk53List.Clear();
              }
            vTDWk53List.Add(vTD);
            }
          if (vTD.Value.EndsWith("01"))
            {
            vTDWk01List.Add(vTD);
            vUnitBegin01 = vTD.Value;
            }
          }
        // The last group is also merged when the total is below seven, which covers a range that
        // ends before the week is complete.
        if (vTDWk53List.Count != 7 && vTDWk01List.Count != 7
          && vTDWk53List.Count + vTDWk01List.Count <= 7 )
          {
          if(AdjustUnitStr(vTDWk53List, vTDWk01List) > 0)
            vAdjustmentCount++;
          }
        }
      return vAdjustmentCount;
      }
    /// <summary>
    /// Gives each marked entry except the last a Date equal to the StartDate of the last unmarked
    /// entry before the next marked one. Init sets StartDate equal to Date, so this is the last day
    /// of the week. Example: Monday is marked, Tuesday to Sunday are unmarked and the next Monday
    /// is marked, so the first Monday's Date becomes that Sunday.
    /// </summary>
    private void CleanUpDates()
      {
      int vIdx = 0;
      DateTime vDateTime = DateTime.MinValue;
      TimeData vTimeData = null;
      TimeData vPreviousTimeData = null;
      while (vIdx < gData.Count)
        {
        vTimeData = gData[vIdx];
        if (vTimeData.Changed)
          {
          if (vPreviousTimeData != null)
            vPreviousTimeData.Date = vDateTime;
          vPreviousTimeData = vTimeData;
          }
        else
          {
          vDateTime = vTimeData.StartDate;
          }
        vIdx++;
        }
      }
    
    /// <summary>
    /// Like GeneralTimeUnit.Init, this appends without clearing and returns false for an empty
    /// range. Unlike it, it marks the first day of every week, forces the measure unit to Week
    /// whatever the argument says, and then merges year-end weeks and sets period end dates.
    /// </summary>
    public override bool Init(bool pAutoDetectDateTimeMeasurementUnit)
      {
      bool vInited = false;

      String vPreviusStr = "";
      if (MaxDateTime > MinDateTime)
        {
        DateTime vDateTime = MinDateTime;
        while (vDateTime <= MaxDateTime)
          {
          String vStr = GetUnitStr(vDateTime);
          if (vPreviusStr.Length > 0)
            {
            if (vPreviusStr.CompareTo(vStr) != 0)
              {
              gData.Add(new TimeData(vDateTime, vDateTime, vStr, true));
              }
            else
              {
              gData.Add(new TimeData(vDateTime, vDateTime, vStr, false));
              }
            }
          else
            {
            // Check if any time before first day of first week
            DateTime vFirstDateTime0 = GetFirstDayInPeriod(vDateTime);
            if (vFirstDateTime0 < vDateTime)//-- The year is cut off at the start
              {
              // Backfills from the week's first day through MinDateTime itself, all labelled with
              // MinDateTime's week. Example: starting on a Wednesday with Monday weeks adds Monday
              // (marked), Tuesday and Wednesday. The loop includes vDateTime, so that day is not
              // added a second time.
              DateTime vCutOffDateTime = vFirstDateTime0;
              gData.Add(new TimeData(vCutOffDateTime, vCutOffDateTime, vStr, true));
              vCutOffDateTime = vCutOffDateTime.AddDays(1);
              for (; vCutOffDateTime <= vDateTime; vCutOffDateTime = vCutOffDateTime.AddDays(1))
                {
                 
                gData.Add(new TimeData(vCutOffDateTime, vCutOffDateTime, vStr, false));
                }
              }
            else
              gData.Add(new TimeData(vDateTime, vDateTime, vStr, true));
            }
          vPreviusStr = vStr;

          vDateTime = vDateTime + new TimeSpan(1, 0, 0, 0);
          }
        vInited = true;
        this.DateTimeMeasureUnit = DateTimeMeasureUnit.Week;
        // Require that a week is either in one period or completed with days outside the start date,
        // This can happen when swithiong between years and year starts on Sunday 
        AdjustForWeek53();
        // Must run after AdjustForWeek53, so that week-01 days unmarked there are treated as
        // continuation days of the merged week.
        CleanUpDates();
        }
      return vInited;
      }

    }
  }
