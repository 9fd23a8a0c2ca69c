/*
 * Chart report control for a Gantt view that keeps a date range, a culture name and a first day of
 * the week, and turns them into a set of time scales. Callers set CurrMinDate, CurrMaxDate,
 * CultureName and FirstDayOfWeek, then call InitTimeUnits. InitTimeUnits replaces TimeUnits with a
 * new list holding year, month and day units built over that range. The brick overrides only pass
 * through to the base class.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using System.Windows.Forms;
using DevExpress.Utils;
using Proteus.Tools;
using DevExpress.XtraPrinting;
using Garlevan.Reporting.Controls;
using BRAVEBEX.Proteus.Configuration.Layout;
using Proteus.Data;

namespace Proteus.Reporting
{
    public class GanttXRChart : XRChartGrid
    {
        /// <summary>
        /// Stays null until set and is handed unchanged to every time unit InitTimeUnits creates.
        /// </summary>
        private string gCultureName = null;
        private System.DateTime gCurrMinDate;
        private System.DateTime gCurrMaxDate;
        /// <summary>
        /// Defaults to Monday and is passed to every time unit InitTimeUnits creates.
        /// </summary>
        private System.DayOfWeek gFirstDayOfWeek = System.DayOfWeek.Monday;
        public Proteus.Data.TimeUnits TimeUnits { get; set; }

        public System.DateTime CurrMinDate
        {
            get
            {
                return gCurrMinDate;
            }
            set
            {
                gCurrMinDate = value;

            }
        }
        public System.DateTime CurrMaxDate 
        {
            get 
            {
                return gCurrMaxDate;
            }
            set
            {
                gCurrMaxDate = value;
            }
        }

        public String CultureName
        {
            get
            {
                return gCultureName;
            }
            set
            {
                gCultureName = value;
            }
        }

        public System.DayOfWeek FirstDayOfWeek
        {
            get
            {
                return gFirstDayOfWeek;
            }
            set
            {
                gFirstDayOfWeek = value;
            }
        }
        public DevExpress.XtraCharts.XYDiagram XYDiagram 
        {
            get 
            {
                // Null only when no diagram exists; a diagram of another type makes the explicit
                // cast throw InvalidCastException.
                if(Diagram != null)
                    return (DevExpress.XtraCharts.XYDiagram)Diagram as DevExpress.XtraCharts.XYDiagram;
                else
                    return null;
            }
        }

        /// <summary>
        /// We need to repopulate the Gantt XRChart with the needed information
        /// </summary>
        public void InitTimeUnits()
        {
            // Each unit is built from the same two values, so all scales cover one range; changing
            // the properties later has no effect until InitTimeUnits runs again.
            System.DateTime vMinDateTime = CurrMinDate;
            System.DateTime vMaxDateTime = CurrMaxDate;
            TimeUnits = new Proteus.Data.TimeUnits(vMinDateTime, vMaxDateTime);

            // initialize TimeUnits.
            YearTimeUnit vYearTimeUnit = new YearTimeUnit("Year", "yyyy", vMinDateTime,
            vMaxDateTime, CultureName, FirstDayOfWeek);
            // Init runs before DateTimeMeasureUnit is set and before the unit is added; the same
            // order repeats for the month and day units.
            vYearTimeUnit.Init(false);
            vYearTimeUnit.DateTimeMeasureUnit = DateTimeMeasureUnit.Year;
            // Units are added coarsest first: year ("yyyy"), then month ("MMM"), then day ("dd").
            TimeUnits.AddTimeUnit(vYearTimeUnit);

            MonthTimeUnit vMonthTimeUnit = new MonthTimeUnit("Month", "MMM", vMinDateTime,
                vMaxDateTime, CultureName, FirstDayOfWeek);
            vMonthTimeUnit.Init(false);
            vMonthTimeUnit.DateTimeMeasureUnit = DateTimeMeasureUnit.Month;
            TimeUnits.AddTimeUnit(vMonthTimeUnit);

            GeneralTimeUnit vGeneralTimeUnit = new GeneralTimeUnit("Day", "dd", vMinDateTime,
                vMaxDateTime, CultureName, FirstDayOfWeek);
            vGeneralTimeUnit.Init(false);
            vGeneralTimeUnit.DateTimeMeasureUnit = DateTimeMeasureUnit.Day;
            TimeUnits.AddTimeUnit(vGeneralTimeUnit);
        }
        protected override void GetStateFromBrick(VisualBrick brick)
        {
            // Ensure the default behavior of the XRChart control.
            base.GetStateFromBrick(brick);
        }

        // This method implements the element's state serialization 
        // to a XtraPrinting brick (XRControl.PutStateToBrick is overridden). 
        protected override void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps)
        {
            // Ensure the default behavior of the XRChart control.
            base.PutStateToBrick(brick, ps);
        }
    }
}
