/*
 * Extends the Garlevan Periodizer with culture and week settings and with helpers that spread one
 * 100-unit activity between an object's start and finish. GetScopeLeftOfCutoff and
 * GetPeriodizedDataTable both build a one-row ActivityCollection holding a
 * PeriodizableRowExpression. They periodize it through the base class and read back cumulative
 * timephased values. The first scales the percent reached before a cutoff onto a real value, and
 * the second returns the whole cumulative series. The four-argument constructor stores the
 * culture, week start and cutoff rule and then calls InitCulture; the parameterless constructor
 * leaves the culture fields unset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Garlevan.Project.Timephasing;
using DevExpress.XtraCharts;
using BRAVEBEX.Proteus.Data.Util;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class PSPeriodizer : Periodizer
    {
        protected CultureInfo gCultureInfo;
        protected System.Globalization.Calendar gCalendar;
        protected CalendarWeekRule gCalendarWeekRule;
        /// <summary>
        /// Taken from the current culture when each instance is created; InitCulture also falls
        /// back to the current culture when the name is empty.
        /// </summary>
        protected string gCultureName = CultureInfo.CurrentCulture.Name;
        protected DayOfWeek gStartOfWeek = DayOfWeek.Monday;

        public DateTimeMeasureUnit DateTimeMeasurementUnit
        {
            get { return gDateTimeMeasureUnit; }
            protected set { gDateTimeMeasureUnit = value; }
        }
        /// <summary>
        /// Defaults to weekly periods; only this class or a subclass can change it.
        /// </summary>
        private DateTimeMeasureUnit gDateTimeMeasureUnit = DateTimeMeasureUnit.Week;

        private Dictionary<DateTime, DateTime> gMapFirstDayOfPeriod = new Dictionary<DateTime, DateTime>();
        private Dictionary<DateTime, DateTime> gMapLastDayOfPeriod = new Dictionary<DateTime, DateTime>();

        private string gCutoffRule = "";

        public DateTime MinDateTime
        {
            get { return gMinDateTime; }
            set { gMinDateTime = value; }
        }
        /// <summary>
        /// Min starts at DateTime.MaxValue and Max at DateTime.MinValue, an inverted range until
        /// the properties are set.
        /// </summary>
        private DateTime gMinDateTime = DateTime.MaxValue;

        public DateTime MaxDateTime
        {
            get { return gMaxDateTime; }
            set { gMaxDateTime = value; }
        }
        private DateTime gMaxDateTime = DateTime.MinValue;

        public PredefinedSpreadProfile.InterpolationMode ProfileInterpolationMode { get; set; }

        public PSPeriodizer()
        {
        }

        public PSPeriodizer(PredefinedSpreadProfile.InterpolationMode pProfileInterpolationMode, string pCultureName, DayOfWeek pStartOfWeek, string pCutoffRule)
        {
            ProfileInterpolationMode = pProfileInterpolationMode;
            gCultureName = pCultureName;
            gStartOfWeek = pStartOfWeek;
            gCutoffRule = pCutoffRule;
            InitCulture();
        }

        protected void InitCulture()
        {
            if (String.IsNullOrEmpty(gCultureName))
                gCultureName = CultureInfo.CurrentCulture.Name;

            // A CultureInfo built with new is writable, so setting FirstDayOfWeek below changes
            // only this instance and not the process culture.
            gCultureInfo = new CultureInfo(gCultureName);
            gCalendar = gCultureInfo.Calendar;
            // The week rule is taken from the culture as it is; only the first day of the week is
            // overridden.
            gCalendarWeekRule = gCultureInfo.DateTimeFormat.CalendarWeekRule;

            gCultureInfo.DateTimeFormat.FirstDayOfWeek = gStartOfWeek;
        }

        public TimephasedDataCollection GetData(PeriodizedDataCollection vPeriodizedDataCollection, int pIndex, string pSplitValue, bool pDivideByHoursPerDay, bool pAccumulated, Periodizer.CalculatePeriodStartDelegate pFunction)
        {
            // Forwards to the base overload, which takes the period-start delegate before the two
            // flags.
            TimephasedDataCollection lResult = base.GetData(vPeriodizedDataCollection, pIndex, pSplitValue, pFunction, pDivideByHoursPerDay, pAccumulated);

            return lResult;
        }

        /// <summary>
        /// Returns the share of pValue reached by pCutOff when that value is spread with the given
        /// calendar and profile over the object's span. A cutoff at or before the start gives 0,
        /// and a cutoff at or after the finish gives all of pValue.
        /// </summary>
        public double? GetScopeLeftOfCutoff(double pValue, int pCalendarId, int pProfileId, DateTime pCutOff, DateTime pObjectStart, DateTime pObjectFinish)
        {
            if (pCutOff <= pObjectStart)
                return 0;
            else if (pCutOff >= pObjectFinish)
                return pValue;
            else
            {
                // A calendar id of -1 is kept as "-1"; any other id becomes its decimal text.
                string lCalendarId = "";
                if (pCalendarId != -1)
                    lCalendarId = pCalendarId.ToString();
                else
                    lCalendarId = "-1";

                // The profile key is the interpolation mode name, with the profile id appended
                // unless that id is -1.
                string lProfile = ProfileInterpolationMode.ToString();

                string lProfileId = "";
                if (pProfileId != -1)
                    lProfileId = lProfile + pProfileId;
                else
                    lProfileId = lProfile;

                ActivityCollection lActivityCollection = new ActivityCollection();
                // A value of 100 makes the cumulative spread read as percent complete.
                lActivityCollection.Add(new PeriodizableRowExpression(100.0, lCalendarId, lProfileId, pObjectStart, pObjectFinish));

                PeriodizedDataCollection lPeriodizedDataCollectionExpr = base.Periodize(lActivityCollection, "");

                // The identity delegate keeps each period start date as produced, and index 0
                // selects the only row added above.
                TimephasedDataCollection lTimephasedDataCollectionExpr = base.GetData(lPeriodizedDataCollectionExpr, 0, delegate(DateTime v)
                {
                    return v;
                }, false, true);

                TimephasedDataItem lItemExpr = lTimephasedDataCollectionExpr.GetLastItemBefore(pCutOff); // Get percent cumlated complete using expression

                // If no item lies before the cutoff, nothing has accrued and 0 is returned.
                if (lItemExpr != null)
                {
                    // Example: pValue 250 with 40 percent reached before the cutoff gives 40 * 250
                    // / 100 = 100.
                    return (lItemExpr.Value * pValue / 100.0);
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Builds the same one-row 100-unit spread as GetScopeLeftOfCutoff but returns the full
        /// cumulative series, so callers can read the percent complete at any date.
        /// </summary>
        public TimephasedDataCollection GetPeriodizedDataTable(int pCalendarId, int pProfileId, DateTime pCutOff, DateTime pObjectStart, DateTime pObjectFinish)
        {
            string lCalendarId = "";
            if (pCalendarId != -1)
                lCalendarId = pCalendarId.ToString();
            else
                lCalendarId = "-1";

            string lProfile = ProfileInterpolationMode.ToString();

            string lProfileId = "";
            if (pProfileId != -1)
                lProfileId = lProfile + pProfileId;
            else
                lProfileId = lProfile;

            ActivityCollection lActivityCollection = new ActivityCollection();
            lActivityCollection.Add(new PeriodizableRowExpression(100.0, lCalendarId, lProfileId, pObjectStart, pObjectFinish));

            PeriodizedDataCollection lPeriodizedDataCollectionExpr = base.Periodize(lActivityCollection, "");

            TimephasedDataCollection lTimephasedDataCollectionExpr = base.GetData(lPeriodizedDataCollectionExpr, 0, delegate(DateTime v)
            {
                return v;
            }, false, true);

            TimephasedDataItem lItemExpr = lTimephasedDataCollectionExpr.GetLastItemBefore(pCutOff); // Get percent cumlated complete using expression

            return lTimephasedDataCollectionExpr;
        }
    }
}
