/*
 * One day in a time-axis list, holding its label, whether it marks a period, the period's
 * StartDate and its Date. AxisDate falls back to Date until it is set, and
 * TimeDataList.FindByAxisDate uses it as the period's upper bound.
 */
using System;

namespace Proteus.Data
  {
  public class TimeData
    {
    private DateTime gDate;//-- The dayly date
    private DateTime gAxisDate = DateTime.MinValue;//-- The date that occurs the end/start of the time period, 
                                                   //-- where the value changes. All dates when the value does not chage gets the value of gAxisDate
    private DateTime gStartDate;
    private String gValue = "";
    private bool gChanged = false;
    public DateTime Date
      {
      get { return gDate; }
      // Keeps only the calendar day and drops any time of day.
      set { gDate = new DateTime(value.Year, value.Month, value.Day); }
      }
    public DateTime AxisDate
      {
      get 
        {
        if (gAxisDate == DateTime.MinValue)
          return Date;
        else
          return gAxisDate; 
        }
      set { gAxisDate = new DateTime(value.Year, value.Month, value.Day); }
      }
    public DateTime StartDate
      {
      get { return gStartDate; }
      // Unlike Date, keeps the time of day as given.
      set { gStartDate = value;  }
      }
    public String Value
      {
      get { return gValue; }
      set { gValue = value; }
      }
    public bool Changed
      {
      get { return gChanged; }
      set { gChanged = value; }
      }
    public TimeData(DateTime pStartDate, DateTime pDate, String pValue, bool pChanged)
      {
      this.StartDate = pStartDate;
      this.Date = pDate;
      gValue = pValue;
      gChanged = pChanged;
      }
    /// <summary>
    /// Assigns gAxisDate directly, so the time of day is kept here, unlike with the AxisDate
    /// setter.
    /// </summary>
    public TimeData(DateTime pStartDate, DateTime pDate, DateTime pAxisDate, String pValue, bool pChanged)
      {
      this.StartDate = pStartDate;
      this.Date = pDate;
      gValue = pValue;
      gAxisDate = pAxisDate;
      gChanged = pChanged;
      }
    } 
  }
