/*
 * Finds the first entry whose StartDate to AxisDate span contains the given date, bounds included,
 * and returns null when none does.
 */
using System;
using System.Collections.Generic;

namespace Proteus.Data
  {
  public class TimeDataList : List<TimeData>
    {
    public TimeData FindByAxisDate(DateTime pDateTime)
      {
      TimeData vTimeData=null;
      foreach(TimeData vTD in this)
        {
        if (pDateTime >= vTD.StartDate && pDateTime <= vTD.AxisDate)
          {
          vTimeData = vTD;
          break;
          }

        }

      return vTimeData;
      }
    }
  }
