/*
 * Holds the inputs of one periodization run and passes the periodizer and the value limit to the
 * base PeriodizerEngine. The constructor stores the workspace name, date range, table lists,
 * spread profiles, working hours per day, calendars, filter strings and the page being shown. The
 * properties expose them to callers, such as the chart control, which reads Calendars through its
 * active periodization data. The filter list gets the workspace name as its log source during
 * construction, so nothing needs to be called in a set order after that.
 */
#region

using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using BRAVEBEX.Proteus.Data.Data;
using Garlevan.Project.Timephasing;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Util;

using BRAVEBEX.QA;

using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration;
#endregion

namespace Proteus
{
    public class PeriodizationEngine : Proteus.Data.PeriodizerEngine
    {
        #region * * FIELDS * *

        private BRAVEBEX.Proteus.Data.Data.PeriodicTableList gPeriodicTableList;
        private SpreadProfileCollection gSpreadProfileCollection;
        private BRAVEBEX.Proteus.Data.Data.PDSTableList gPDSTableList;
        private BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList gActiveFilterStrings;

        /// <summary>
        /// WorkHrsPerDay the instance variable for WorkHrsPerDay
        /// </summary>
        private double gWorkHrsPerDay = 7.5d;
        /// <summary>
        /// ActiveDays is the List of active days which there are data present
        /// </summary>
        private List<bool> gActiveDays = new List<bool>();
        /// <summary>
        /// These starting values are replaced by the constructor with pMinDateTime and
        /// pMaxDateTime. Those become Day_First and Day_Last, whatever dates the caller passes.
        /// </summary>
        private DateTime gDay_First = DateTime.MaxValue;
        private DateTime gDay_Last = DateTime.MinValue;

        /// <summary>
        /// If valid dates is set. Needed to force minumum date
        /// </summary>
        private bool gValidMinMaxDate = false;

        private List<Proteus.Data.PDSValue> gPDSValues = new List<Proteus.Data.PDSValue>();

        /// <summary>
        /// Replaced by the constructor's pCalendars, so this empty list lasts only until
        /// construction ends.
        /// </summary>
        private BRAVEBEX.Proteus.Data.Data.CalendarList gCalendars = new BRAVEBEX.Proteus.Data.Data.CalendarList();

        private string gWorkSpaceName = "";
        #endregion

        public PDSTableList PDSTableList
        {
            get { return gPDSTableList; }
        }

        /// <summary>
        /// The day first  
        /// </summary>
        public DateTime Day_First
        {
            get { return gDay_First; }
        }

        /// <summary>
        /// The day last  
        /// </summary>
        public DateTime Day_Last
        {
            get { return gDay_Last; }
        }

        public bool ValidMinMaxDate
        {
            get { return gValidMinMaxDate; }
        }

        /// <summary>
        /// PDSValues is the list of last calculated Value in Value list
        /// </summary>
        public List<Proteus.Data.PDSValue> PDSValues
        {
            get { return gPDSValues; }
        }

        public CalendarList Calendars
        {
            get { return gCalendars; }
        }

        public BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList ActiveFilterStrings
        {
            get { return gActiveFilterStrings; }
            set { gActiveFilterStrings = value; }
        }


        /// <summary>
        /// The page index can be set publicly after construction, while PageField and PageValue are
        /// fixed once the constructor has run.
        /// </summary>
        public int PageIndex { get; set; }

        public string PageField { get; private set; }

        public object PageValue { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pPeriodizer"></param>
        /// <param name="pMaxValueCount"></param>
        public PeriodizationEngine(BRAVEBEX.Proteus.Data.Data.PSPeriodizer pPeriodizer, int pMaxValueCount, string pWorkSpaceName, bool pValidMinMaxDate, BRAVEBEX.Proteus.Data.Data.PDSTableList pPDSTableList, BRAVEBEX.Proteus.Data.Data.PeriodicTableList pPeriodicTableList, SpreadProfileCollection pSpreadProfileCollection, String pCultureName, System.DayOfWeek pStartOfWeek, double pWorkHrsPerDay, string pDefaultNonWorkingDays, BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList pActiveFilterStrings, BRAVEBEX.Proteus.Data.Data.CalendarList pCalendars, DateTime pMinDateTime, DateTime pMaxDateTime, string pCutoffRule, int pPageIndex, string pPageField, object pPageValue)
            : base(pPeriodizer, pMaxValueCount)
        {
            // ValidMinMaxDate, the date range, the tables and the page information are taken as
            // given, with no checks on order or null.
            gWorkSpaceName = pWorkSpaceName;
            gValidMinMaxDate = pValidMinMaxDate;
            gPDSTableList = pPDSTableList;
            gPeriodicTableList = pPeriodicTableList;
            gSpreadProfileCollection = pSpreadProfileCollection;
            gWorkHrsPerDay = pWorkHrsPerDay;
            gDay_First = pMinDateTime;
            gDay_Last = pMaxDateTime;
            gActiveFilterStrings = pActiveFilterStrings;
            // pActiveFilterStrings must not be null, because its LogSource is set here to the
            // workspace name.
            gActiveFilterStrings.LogSource = GetLogSource();

            gCalendars = pCalendars;

            // Records the page index, field and value exactly as the caller passed them.
            PageIndex = pPageIndex; PageField = pPageField; PageValue = pPageValue;
        }

        /// <summary>
        /// The log source is the workspace name, so this engine and its filter list report under
        /// the same name.
        /// </summary>
        private string GetLogSource()
        {
            return gWorkSpaceName;
        }
    }
}
