/*
 * Keeps calendars by ID and picks a fallback when an ID is missing: the calendar with ID "-1" if
 * present, else the first one added. CreateDefaultCalendar builds that "-1" calendar from hours
 * per day and a list of weekday numbers and adds it here. SetAccumulatedWorkDays should be called
 * once all calendars are added, before their work-day counts are read, and GetCalendarCollection
 * hands the timephase calendars on keyed by ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Garlevan.Project;
using Garlevan.Project.Timephasing;

using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class CalendarList
    {
        /// <summary>
        /// ID of the first calendar successfully added; it is the fallback when no "-1" calendar
        /// exists and is not changed by later additions.
        /// </summary>
        private string gFirstIdStr = "";
        /// <summary>
        /// Maps calendar ID string to Calendar; Hashtable enumeration does not follow insertion
        /// order.
        /// </summary>
        private Hashtable gCalendars = new Hashtable();

        public CalendarList()
        {}

        //Return false if ID exists, else true
        public bool Add(Calendar pCalendar, string pLogSource)
        {
            //ignore if ID already exists
            bool vRst=false;
            if (pCalendar != null)
            {
                // A repeated ID leaves the stored calendar unchanged and returns false; a null
                // calendar also returns false.
                if (!gCalendars.ContainsKey(pCalendar.ID))
                {
                    if (gCalendars.Count == 0)
                        gFirstIdStr = pCalendar.ID;

                    gCalendars.Add(pCalendar.ID, pCalendar);
                    vRst=true;
                }
            }
            return vRst;
        }

        public Calendar Find(string pID, bool pUseFirstCalendarIfCalendarNotExist)//return null if ID does not exist, pUseFirstCalendarIfCalendarNotExist==true to find the the first calendar in the list
        {
            Calendar vRst = null;
            if (gCalendars.ContainsKey(pID))
                vRst = (Calendar)gCalendars[pID];

            // With the flag set, a missing ID falls back to FindFirst, which still returns null on
            // an empty list.
            if (pUseFirstCalendarIfCalendarNotExist && vRst == null)
                vRst = FindFirst();
            
            return vRst;
        }
        
        public Calendar FindFirst( )
        {
            Calendar vRst = null;
            if (gCalendars.ContainsKey("-1"))//-1 is the ID of the default calendar
                vRst = (Calendar)gCalendars["-1"];
            else if (gCalendars.ContainsKey(gFirstIdStr))
                vRst = (Calendar)gCalendars[gFirstIdStr];

            return vRst;
        }

        public Calendar CreateDefaultCalendar(DateTime pDay_First, DateTime pDay_Last, string pDescription, float pHoursPerDay, string pDefaultNonWorkingDays, DateTime pTimeNow, string pLogSource)
        {
            ITimephaseCalendar vCal = new TimephaseCalendar("-1", pHoursPerDay, pTimeNow);//use -1 as the id of the default calendar
            Calendar vRst = new Calendar("-1", pDay_First, pDay_Last, pDescription, vCal);
            // If a calendar with ID "-1" is already listed, Add returns false and this new
            // calendar is returned without being stored.
            Add(vRst, pLogSource);

            if (!String.IsNullOrEmpty(pDefaultNonWorkingDays))
            {
                string[] vItems = pDefaultNonWorkingDays.Split(new char[]{','});//an example of pDefaultNonWorkingDays is 5,6
        
                List< DayOfWeek> vDaysOfWeekCollection=new List<DayOfWeek>   ();

                try
                {
                    foreach (string vItem in vItems)
                    {
                        // int.Parse throws on a non-number or an empty item such as the tail of
                        // "5,"; the catch then logs the error and no weekend days are set at all,
                        // since the assignment after the loop is skipped.
                        int vValue=int.Parse(vItem);

                        DayOfWeek vDay = DayOfWeek.Monday;
                        // Numbers run from Monday as 1 to Sunday as 7, unlike DayOfWeek where
                        // Sunday is 0, so "5,6" makes Friday and Saturday non-working; values
                        // outside 1–7 are skipped without error.
                        if (vValue >= 1 && vValue <= 7)
                        {
                            switch (vValue)
                            {
                                case 1:
                                    vDay =DayOfWeek.Monday;
                                    break;
                                case 2:
                                    vDay = DayOfWeek.Tuesday;
                                    break;
                                case 3:
                                    vDay = DayOfWeek.Wednesday;
                                    break;
                                case 4:
                                    vDay = DayOfWeek.Thursday;
                                    break;
                                case 5:
                                    vDay = DayOfWeek.Friday;
                                    break;
                                case 6:
                                    vDay = DayOfWeek.Saturday;
                                    break;
                                case 7:
                                    vDay = DayOfWeek.Sunday;
                                    break;
                            }
                            // Repeated numbers add the day only once.
                            if(!vDaysOfWeekCollection.Contains(vDay))
                                vDaysOfWeekCollection.Add(vDay);
                        }
                    }

                    ((TimephaseCalendar)(vRst.TimephaseCalendar)).WeekendDays = vDaysOfWeekCollection.ToArray();
                }
                catch (Exception ex)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(pLogSource, QA.LogInfoType.Error, "CreateDefaultCalendar failed : "+pDefaultNonWorkingDays+" : " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
            }

            return vRst;
        }

        /// <summary>
        /// Builds each calendar's accumulated work-day table and returns how many were processed;
        /// because each table rejects repeated dates, this should run once per list.
        /// </summary>
        public int SetAccumulatedWorkDays( )
        {
            int vCalendarCount = 0;
            IDictionaryEnumerator vEnumerator = this.gCalendars.GetEnumerator();
            while (vEnumerator.MoveNext())
            {
                Calendar vCalendar =(Calendar)vEnumerator.Value;
                if (vCalendar != null)
                {
                    vCalendar.SetAccumulatedWorkDays();
                    vCalendarCount++;
                }
            }
            return vCalendarCount;
        }

        /// <summary>
        /// Each entry is keyed by the calendar ID and holds that calendar's timephase calendar, in
        /// Hashtable enumeration order.
        /// </summary>
        public Garlevan.Project.Timephasing.CalendarCollection GetCalendarCollection( )
        {
            Garlevan.Project.Timephasing.CalendarCollection vRst = new Garlevan.Project.Timephasing.CalendarCollection();

            IDictionaryEnumerator vEnumerator = this.gCalendars.GetEnumerator();
            while (vEnumerator.MoveNext())
            {
                Calendar vCalendar =(Calendar)vEnumerator.Value;
                if (vCalendar != null)
                {
                    vRst.Add(vCalendar.ID.ToString(), vCalendar.TimephaseCalendar);
                }
            }

            return vRst;
        }

        public int Count
        {
            get { return gCalendars.Count; }
        }
    }


}
