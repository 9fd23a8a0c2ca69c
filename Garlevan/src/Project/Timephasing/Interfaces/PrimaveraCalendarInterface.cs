/*
 * Builds a calendar collection from a data table. Each row becomes one calendar, added under its
 * calendar id as a string. A row is skipped without notice if reading it or adding it throws.
 */
using System;
using System.Data;

namespace Garlevan.Project.Timephasing.Interfaces
{
	public class PrimaveraCalendarInterface
	{
		public static CalendarCollection GetCalendars(DataTable pCalendarList)
		{
			CalendarCollection retVal = new CalendarCollection();

			if (pCalendarList != null)
			{
				foreach (DataRow lRow in pCalendarList.Rows)
				{
					try
					{
						string lCalendarId = Convert.ToString(lRow["clndr_id"]);

						float? lHoursPerDay = null;
						
						// The hours-per-day column is optional. When the column is absent, or null
						// in this row, the calendar gets a null value.
						if (lRow.Table.Columns.Contains("day_hr_cnt") && !lRow.IsNull("day_hr_cnt"))
						{
							lHoursPerDay = Convert.ToSingle(lRow["day_hr_cnt"]);
						}

						PrimaveraCalendar lCalendar = new PrimaveraCalendar(lCalendarId, (string) lRow["clndr_name"], (string) lRow["clndr_data"], lHoursPerDay );
						retVal.Add(lCalendar.CalendarID.ToString(), lCalendar);
					}
					catch (Exception)
					{
					}
				}
			}
			return retVal;
		}
	}
}
